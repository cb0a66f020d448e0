using UnityEngine;

public class Move : MonoBehaviour
{
	Vector3 originalPosition;
	public bool reset = false;
	public float speed = 10f;
	// Use this for initialization
	void Start ()
	{
		originalPosition = transform.position;	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The step is speed units per frame; it does not use Time.deltaTime.
		transform.position += new Vector3(speed,0,0);
		// Reset applies after the step, so the object shows at its start point that frame.
		if(reset){
			transform.position = originalPosition;
			reset = false;
		}
	}
}
