using UnityEngine;

public class NumSign : MonoBehaviour {
	public Material material;
	public int testNum;
	public bool ifa;
	// Awake, not Start: a group may set a digit before its Start, or right after activating it.
	void Awake () {
		// renderer.material gives this object its own material instance, so digits don't change
		// each other.
		material = renderer.material;
	}
	
	// Update is called once per frame
	void Update () {
		if(ifa) {
			setNum(testNum);
			ifa = false;
		}		
	}
	
	/// <summary>
	/// The digit is drawn by the shader through its _Num property; material is taken from the
	/// renderer in Awake.
	/// </summary>
	public void setNum(int num) {
		material.SetFloat("_Num", num);
	}
}
