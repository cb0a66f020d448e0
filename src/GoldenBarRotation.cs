using UnityEngine;

public class GoldenBarRotation : MonoBehaviour {
	public float speed=5;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Reads the current Euler angles and adds to z each frame, so the bar spins about z at
		// speed degrees per second, e.g. 5 gives one turn in 72 seconds.
		Vector3 angel= transform.rotation.eulerAngles;
		angel.z+=speed*Time.deltaTime;
		transform.rotation=Quaternion.Euler(angel);
	}
}
