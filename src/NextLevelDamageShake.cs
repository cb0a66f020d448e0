using UnityEngine;

public class NextLevelDamageShake : MonoBehaviour {
	UILabel label;
	// Use this for initialization
	void Start () {
		label = this.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		// Time modulo 2 folded into a 0→1→0 triangle wave, so alpha pulses over two seconds: at
		// 1.5 s, t = 0.5.
		float t = Time.time - ((int)(Time.time / 2)) * 2;
		if(t > 1) {
			t = 2 - t;
		}
		Color c =label.color;
		c.a=t;
		label.color=c;
	}
}
