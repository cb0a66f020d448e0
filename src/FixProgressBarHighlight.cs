using UnityEngine;

/// <summary>
/// Keeps this object just past the right edge of the anchor bar, at its x position plus its width,
/// plus delta.
/// </summary>
[ExecuteInEditMode]
public class FixProgressBarHighlight : MonoBehaviour {

    public Transform archor;

    public float delta;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (archor != null)
        {
            float stepWidth = archor.localPosition.x + archor.localScale.x;

            Vector3 pos = transform.localPosition;

            pos.x = stepWidth + delta;

            transform.localPosition = pos;
        }
	}
}
