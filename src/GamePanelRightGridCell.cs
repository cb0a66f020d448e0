using UnityEngine;

/// <summary>
/// Its index sets its order in GamePanelRightGrid.
/// </summary>
public class GamePanelRightGridCell : MonoBehaviour {

    public int index;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
