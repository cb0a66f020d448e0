// Stand-in for NGUI's layout parts (UIRoot, UIGrid, SpringPanel).
using UnityEngine;

public class UIRoot : MonoBehaviour {
	// The UI is laid out for this height in virtual units whatever the screen's pixel height.
	public int manualHeight = 640;

	public int activeHeight {
		get { return manualHeight > 0 ? manualHeight : Screen.height; }
	}

	// The screen width in the same virtual units (the height scaled by the screen's aspect).
	public float GetFixedWidth() {
		return activeHeight * (float)Screen.width / Screen.height;
	}

	// A world position in this root's units: relative to the root, undoing the root's scale.
	public Vector3 GetFixedPosition(Vector3 world) {
		Vector3 d = world - transform.position;
		Vector3 s = transform.localScale;
		return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
	}

	// The inverse of GetFixedPosition.
	public Vector3 GetOriginalPosition(Vector3 fixedPos) {
		Vector3 s = transform.localScale;
		return transform.position + new Vector3(fixedPos.x * s.x, fixedPos.y * s.y, fixedPos.z * s.z);
	}

	static float Div(float a, float b) {
		return b == 0f ? a : a / b;
	}
}

public class UIGrid : MonoBehaviour {
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	// Places the active children in one line from the grid's origin, rightwards or downwards.
	public void Reposition() {
		int i = 0;
		foreach (Transform t in transform) {
			if (!t.gameObject.activeSelf) continue;
			bool across = arrangement == Arrangement.Horizontal;
			t.localPosition = new Vector3(across ? i * cellWidth : 0f, across ? 0f : -i * cellHeight, t.localPosition.z);
			i++;
		}
	}
}

// Springs a panel towards a target position; nothing in the project starts one, the callers only
// switch it off.
public class SpringPanel : MonoBehaviour {
}
