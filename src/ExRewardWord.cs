using UnityEngine;

/// <summary>
/// Has no behaviour. It only marks an object in the scene.
/// </summary>
public class ExRewardWord : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
