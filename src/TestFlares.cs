using UnityEngine;

public class TestFlares : MonoBehaviour {
	public LensFlare lensFlare;
	public float max = 0.8f;
	public float min = 0.3f;
	public float speed = 1;
	public float currentSpeed;
	// Use this for initialization
	void Start () {
		lensFlare = GetComponent<LensFlare>();
		currentSpeed = speed;
	}
	
	// Update is called once per frame
	void Update () {
		// Brightness moves back and forth between min and max at speed per second, reversing once
		// it crosses either limit.
		if(lensFlare.brightness>max){
			currentSpeed = -speed;
		}
		if(lensFlare.brightness<min){
			currentSpeed = speed;
		}
		lensFlare.brightness += currentSpeed * Time.deltaTime;
	}
}
