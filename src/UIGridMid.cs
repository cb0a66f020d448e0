using UnityEngine;

// A row of children centred on this object: Reposition spaces them cellWidth apart around x = 0.
public class UIGridMid : MonoBehaviour {
	public float cellWidth = 200f;

	public void Reposition() {
		int n = transform.childCount;
		for (int i = 0; i < n; i++) {
			Transform child = transform.GetChild(i);
			Vector3 p = child.localPosition;
			p.x = (i - (n - 1) / 2f) * cellWidth;
			child.localPosition = p;
		}
	}
}
