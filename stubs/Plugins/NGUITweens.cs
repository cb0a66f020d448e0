// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenScale, TweenRotation): each enabled tween moves its value from `from` to `to` over `duration` seconds of game time, then switches itself off.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	float factor;

	protected void Update() {
		factor = duration > 0f ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1f;
		OnUpdate(factor, factor >= 1f);
		if (factor >= 1f) enabled = false;
	}

	// Starts the tween over from its `from` value on its next update.
	public void Reset() {
		factor = 0f;
	}

	// Applies the value at `factor` (0 = from, 1 = to).
	protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished) {
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = from + (to - from) * factor;
	}

	// Fades the widget on go from its current alpha to `alpha`, reusing go's TweenAlpha if it has one.
	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha tw = go.GetComponent<TweenAlpha>();
		if (tw == null) tw = go.AddComponent<TweenAlpha>();
		UIWidget w = go.GetComponent<UIWidget>();
		tw.from = w != null ? w.alpha : tw.to;
		tw.to = alpha;
		tw.duration = duration;
		tw.Reset();
		tw.enabled = true;
		return tw;
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished) {
		transform.localScale = from + (to - from) * factor;
	}
}

public class TweenRotation : UITweener {
	// Euler angles.
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished) {
		transform.localRotation = Quaternion.Euler(from + (to - from) * factor);
	}
}
