using UnityEngine;

// Sets one colour on every label of this object and its children (a notification line fading out).
public class LabelColorChanger : MonoBehaviour {
	Color mColor = Color.white;

	public Color color {
		get {
			return mColor;
		}
		set {
			mColor = value;
			foreach (UILabel label in GetComponentsInChildren<UILabel>()) {
				label.color = value;
			}
		}
	}
}
