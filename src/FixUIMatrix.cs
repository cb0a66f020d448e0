/*
 * Places or stretches this widget every frame, also in edit mode, as a linear mix of the root's
 * fixed width and an optional anchor's width and fixed x. type chooses whether the x position, the
 * x scale or both are set. In Both mode the width is computed before the position.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FixUIMatrix : MonoBehaviour {

    public enum TYPE
    {
        PositionX,
        Width,
        Both
    }

    public TYPE type;

    public float XWidthRate;

    public float XAnchorWidthRate;

    public float XAnchorPositionRate;

    public float XDelta;

    public float WWidthRate;

    public float WAnchorWidthRate;

    public float WAnchorPositionRate;

    public float WPositionX;

    public float WDelta;

    public Transform anchor;

    public UIRoot root;
    // Use this for initialization
	void Start () {
        root = NGUITools.GetRoot(gameObject).GetComponent<UIRoot>();
	}
	
	// Update is called once per frame
	void Update () {
        if (type == TYPE.PositionX)
        {
            calculatorXX();
        }
        if (type == TYPE.Width)
        {
            calculatorWW();
        }
        if (type == TYPE.Both)
        {
            calculatorWW();
            calculatorXX();
        }
	}

    void calculatorXX()
    {
        float rootWidth = 0;
        float anchorWidth = 0;
        float anchorX = 0;

        // Missing root or anchor leaves the matching terms at 0. Later in this method the position
        // is still read and written through root, so root must be set for position modes.
        if (root != null)
        {
            rootWidth = root.GetFixedWidth();
        }
        if (anchor != null && root != null)
        {
            anchorWidth = anchor.localScale.x;
            anchorX = root.GetFixedPosition(anchor.position).x;
        }
        // For example, XWidthRate 0.5, a root width of 960 and XDelta -20 with no anchor give x =
        // 0.5 × 960 − 20 = 460 in the root's fixed coordinates.
        float x = this.XWidthRate * rootWidth + this.XAnchorWidthRate * anchorWidth + this.XAnchorPositionRate * anchorX + this.XDelta;

        Vector3 pos = root.GetFixedPosition(transform.position);
        pos.x = x;
        // x is replaced in fixed coordinates and converted back to world space, so y and z keep
        // their current values.
        transform.position = root.GetOriginalPosition(pos);
    }

    void calculatorWW()
    {
        float rootWidth = 0;
        float anchorWidth = 0;
        float anchorX = 0;
        float positionX = 0;
        if (root != null)
        {
            rootWidth = root.GetFixedWidth();
            positionX = root.GetFixedPosition(transform.position).x;
        }

        if (anchor != null && root != null)
        {
            anchorWidth = anchor.localScale.x;
            anchorX = root.GetFixedPosition(anchor.position).x;
        }
        // WPositionX adds a share of this object's own fixed x, which makes the width depend on
        // where the object sits.
        float w = this.WWidthRate * rootWidth + this.WAnchorWidthRate * anchorWidth + this.WAnchorPositionRate * anchorX + this.WPositionX * positionX + this.WDelta;

        Vector3 s = transform.localScale;
        s.x = w;
        transform.localScale = s;
    }
}
