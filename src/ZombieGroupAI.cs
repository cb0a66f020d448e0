/*
 * When a zombie is hit, OnZombieGotHit finds every object tagged ZombieEnemy and sets its
 * AIBehaviors player tags to Player, skipping objects without AIBehaviors.
 */
using UnityEngine;

public class ZombieGroupAI : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	/*尸体被攻击时*/
	public void OnZombieGotHit ()
	{
		Debug.Log("OnZombieGotHit");
		GameObject[] array = GameObject.FindGameObjectsWithTag("ZombieEnemy");
		foreach (GameObject go in array) {
			AIBehaviors aiBehaviors = go.GetComponent<AIBehaviors>();
			
			if(aiBehaviors != null) {
				aiBehaviors.SetPlayerTags(new string[]{"Player"});
			}
		}
	}	
}
