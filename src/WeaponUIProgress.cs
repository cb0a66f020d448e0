using UnityEngine;

/// <summary>
/// A weapon's stat bar: the bar is as long as the rate (0 to 1) of the full width, and the
/// next-level bar behind it as long as the next level's rate; it is hidden when the next level is
/// no better.
/// </summary>
public class WeaponUIProgress : MonoBehaviour {
	public Transform bar;
	public Transform nextLevelBar;
	public float width = 204f;

	float mRate;
	float mNextLevelRate;

	public float rate {
		get { return mRate; }
		set { mRate = value; layout(); }
	}

	public float nextLevelRate {
		get { return mNextLevelRate; }
		set { mNextLevelRate = value; layout(); }
	}

	void layout() {
		if (bar != null) {
			bar.localScale = new Vector3(mRate * width, bar.localScale.y, bar.localScale.z);
		}
		if (nextLevelBar != null) {
			nextLevelBar.gameObject.SetActive(mNextLevelRate > mRate);
			nextLevelBar.localScale = new Vector3(mNextLevelRate * width, nextLevelBar.localScale.y, nextLevelBar.localScale.z);
		}
	}
}
