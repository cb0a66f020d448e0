using UnityEngine;

/// <summary>
/// The shop clip width is the root width minus fixedX. Its centre is placed from fixedX, and root
/// must be assigned in the inspector.
/// </summary>
[ExecuteInEditMode]
public class FixShopTablePanel : MonoBehaviour {

    public UIPanel panel;

    public float fixedX;

    public UIRoot root;


	// Use this for initialization
	void Start () {
        panel = GetComponent<UIPanel>();
	}
	
	// Update is called once per frame
	void Update () {
        panel.clipRange = new Vector4(-((root.GetFixedWidth() - fixedX )/ 2.0f + fixedX), panel.clipRange.y, root.GetFixedWidth() - fixedX, panel.clipRange.w);
	}
}
