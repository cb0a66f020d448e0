using UnityEngine;

/// <summary>
/// Keeps the equip list clip width at 52% of the root width, minus fixedWidth, and also runs in the
/// editor.
/// </summary>
[ExecuteInEditMode]
public class FixEquipTablePanel : MonoBehaviour {

    public UIPanel panel;

    public float fixedWidth;

    public UIRoot root;

	// Use this for initialization
	void Start () {
		panel = GetComponent<UIPanel>();
        // The root is needed every frame, so it must be found in Start before Update runs.
        root = NGUITools.GetRoot(gameObject).GetComponent<UIRoot>();
	}
	
	// Update is called once per frame
	void Update () {
        panel.clipRange = new Vector4(panel.clipRange.x, panel.clipRange.y, root.GetFixedWidth() * 0.52f - fixedWidth, panel.clipRange.w);
	}
}
