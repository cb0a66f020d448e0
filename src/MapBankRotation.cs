using UnityEngine;

/// <summary>
/// Holds no behaviour; both event methods are empty.
/// </summary>
public class MapBankRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
