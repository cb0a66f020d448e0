using UnityEngine;

/// <summary>
/// Copies the x and y of the follow target each frame and keeps its own z.
/// </summary>
public class MapButtonPanelPosition : MonoBehaviour {
	public Transform followTarget;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(followTarget!=null)
		{
			transform.localPosition=new Vector3(followTarget.localPosition.x,followTarget.localPosition.y,transform.localPosition.z);
		}
	}
}
