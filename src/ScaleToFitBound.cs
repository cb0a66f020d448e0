/*
 * Scales this object to the largest size with the sprite's innerUV width-to-height ratio that fits
 * inside the anchor's scale, or inside bounds when there is no anchor. It also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleToFitBound : MonoBehaviour {
	public UISprite sprite;
	public Transform anchor;
	public float rate;
	/// <summary>
	/// Used only when anchor is null; if it is left at zero, the scale is not changed.
	/// </summary>
	public Vector2 bounds = Vector2.zero;
	
	// Use this for initialization
	void Start () {
		sprite = this.GetComponent<UISprite>();
		Update();
	}
	
	// Update is called once per frame
	void Update () {
		// Example: a rate of 2 is wider than a 100 by 100 anchor's ratio of 1, so the scale
		// becomes 100 by 50.
		if(anchor != null && sprite != null) {
			rate = sprite.innerUV.width / sprite.innerUV.height;
			if(rate > anchor.localScale.x / anchor.localScale.y) {
				this.transform.localScale = new Vector3(
					anchor.localScale.x,
					anchor.localScale.x / rate,
					1);
			} else {
				this.transform.localScale = new Vector3(
					anchor.localScale.y * rate,
					anchor.localScale.y,
					1);
			}
		} else if(anchor == null && sprite != null && bounds != Vector2.zero) {
			rate = sprite.innerUV.width / sprite.innerUV.height;
			if(rate > bounds.x / bounds.y) {
					this.transform.localScale = new Vector3(
					bounds.x,
					bounds.x / rate,
					1);
			} else {
				this.transform.localScale = new Vector3(
					bounds.y * rate,
					bounds.y,
					1);
			}
		}
	}
}
