using UnityEngine;

// Counts the UILabel on the same object from startNum up to endNum once startAnimation is set.
public class WordCountAnimation : MonoBehaviour {
	public int startNum = 0;
	public int endNum = 0;
	public bool startAnimation = false;

	private float duration = 0.5f;
	private float startTime = -1;
	private UILabel label;

	void Start () {
		label = GetComponent<UILabel>();
	}

	void Update () {
		if(!startAnimation) {
			return;
		}
		if(startTime < 0) {
			startTime = Time.time;
		}
		float t = (Time.time - startTime) / duration;
		if(t >= 1) {
			label.text = endNum.ToString();
			startAnimation = false;
			startTime = -1;
		} else {
			label.text = ((int)Mathf.Lerp(startNum, endNum, t)).ToString();
		}
	}
}
