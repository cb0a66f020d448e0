/*
 * Spawns a copy of g1 as a child every half second, at the local origin with a random rotation,
 * and counts the copies in count for as long as the coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class TestCollider : MonoBehaviour
{
	public GameObject g1;
	public int count = 0;
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(generateG1());
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	IEnumerator generateG1(){
		while(true){
			GameObject gg = Instantiate(g1) as GameObject;
			gg.transform.parent = gameObject.transform;
			gg.transform.localPosition = Vector3.zero;
			gg.transform.localRotation = Random.rotation;
			count++;
			yield return new WaitForSeconds(0.5f);
		}	
	}
}
