using UnityEngine;

// Fades every widget of an object and its children together. Begin fades once to a target alpha;
// added bare (no Begin) it blinks between full and faint until removed.
public class TweenAlphaGroup : MonoBehaviour {
	public float from = 1f;
	public float to = 0.2f;
	public float duration = 0.4f;
	public bool blink = true;
	float elapsed;

	public static TweenAlphaGroup Begin(GameObject go, float duration, float alpha) {
		TweenAlphaGroup tween = go.GetComponent<TweenAlphaGroup>();
		if (tween == null) {
			tween = go.AddComponent<TweenAlphaGroup>();
		}
		UIWidget widget = go.GetComponentInChildren<UIWidget>();
		tween.from = widget != null ? widget.color.a : 1f;
		tween.to = alpha;
		tween.duration = duration;
		tween.blink = false;
		tween.elapsed = 0f;
		tween.enabled = true;
		return tween;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float rate = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
		if (blink) {
			// Full to faint and back, each leg one duration long.
			float leg = duration > 0 ? elapsed / duration % 2f : 0f;
			rate = leg <= 1f ? leg : 2f - leg;
		}
		setAlpha(Mathf.Lerp(from, to, rate));
		if (!blink && rate >= 1f) {
			enabled = false;
		}
	}

	void setAlpha(float a) {
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) {
			Color c = w.color;
			c.a = a;
			w.color = c;
		}
	}
}
