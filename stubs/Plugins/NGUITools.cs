// Stand-in for NGUI's NGUITools helpers: sounds are not played (no audio device).
using UnityEngine;

public static class NGUITools {
	public static float soundVolume = 1f;

	public static void PlaySound(AudioClip clip) {
	}

	// The UI root that holds go: the nearest object upwards with a UIRoot, else the topmost parent.
	public static GameObject GetRoot(GameObject go) {
		Transform t = go.transform;
		while (t.parent != null && t.GetComponent<UIRoot>() == null) t = t.parent;
		return t.gameObject;
	}
}
