using UnityEngine;

public class EquipItemFrame : MonoBehaviour {
	
	public EquipManagerLogic manager;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The frame's own GameObject name identifies the slot it stands for.
	/// </summary>
	void OnClick(){
		manager.SetForceSlot (gameObject, gameObject.name);
	}
}
