using UnityEngine;

/// <summary>
/// Runs in the editor too, so the layout is visible while editing.
/// </summary>
[ExecuteInEditMode]
public class LoadingFixDownPosition : MonoBehaviour {
	public Transform anchor;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(anchor!=null)
		{
			// Puts this object at the bottom edge of the anchor, half its y scale below center.
			transform.localPosition=new Vector3(0,-anchor.localScale.y/2,0);
		}
	}
}
