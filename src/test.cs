using UnityEngine;

[ExecuteInEditMode]
public class test : MonoBehaviour {
	public bool testT = false;
	public float rate = 0;
	public Vector3 delta;
	// Use this for initialization
	void Start () {

		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(testT){
			// rate 0 gives no rotation and rate 1 gives 90 degrees about Z.
			transform.rotation = Quaternion.Lerp(Quaternion.identity, Quaternion.Euler(0,0,90),rate);		
		}
	}
}
