using UnityEngine;

public class PanelOberver : MonoBehaviour {
	public UIPanel panel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Re-read every frame to show which panel the sprite currently belongs to. This needs a
		// UISprite on the same object.
		panel = this.GetComponent<UISprite>().panel;
	}
}
