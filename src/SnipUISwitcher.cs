using UnityEngine;

/// <summary>
/// An on/off switch: a tap flips it and sends functionName with the new state (true for on) to
/// the target.
/// </summary>
public class SnipUISwitcher : MonoBehaviour {
	public enum MODE { on, off }

	public GameObject target;
	public string functionName;
	public UISprite sprite;

	MODE mMode = MODE.on;

	public MODE mode {
		get { return mMode; }
		set {
			mMode = value;
			if (sprite != null) {
				sprite.spriteName = mMode == MODE.on ? "switchOn" : "switchOff";
			}
		}
	}

	void OnClick() {
		mode = mode == MODE.on ? MODE.off : MODE.on;
		if (target != null && !string.IsNullOrEmpty(functionName)) {
			target.SendMessage(functionName, mode == MODE.on, SendMessageOptions.DontRequireReceiver);
		}
	}
}
