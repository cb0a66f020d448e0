using UnityEngine;

/// <summary>
/// Sets the label wrap width to the root width plus delta, where delta can be negative to leave
/// margins.
/// </summary>
[ExecuteInEditMode]
public class FixTextWidth : MonoBehaviour {

    public UIRoot root;

    public float delta;

    private UILabel label;

	// Use this for initialization
	void Start () {
        root = NGUITools.GetRoot(gameObject).GetComponent<UIRoot>();
        label = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
        label.lineWidth = (int)(root.GetFixedWidth() + delta);
	}
}
