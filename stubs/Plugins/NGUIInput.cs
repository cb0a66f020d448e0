// Stand-in for NGUI's input parts (UICamera, UIButtonMessage): taps arrive from the host as OnClick/OnPress messages.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour {
	static readonly List<UICamera> cameras = new List<UICamera>();

	public bool useMouse = true;
	public bool useTouch = true;
	public bool useKeyboard = true;

	// The first live UI camera.
	public static UICamera mainCamera {
		get {
			cameras.RemoveAll(c => c == null);
			return cameras.Count > 0 ? cameras[0] : null;
		}
	}

	// The host has no pointer that can hover over an object, so nothing is ever highlighted.
	public static bool IsHighlighted(GameObject go) {
		return false;
	}

	void Awake() {
		cameras.Add(this);
	}

	void OnDestroy() {
		cameras.Remove(this);
	}
}

public class UIButtonMessage : MonoBehaviour {
	public enum Trigger { OnClick, OnPress, OnRelease }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick() {
		if (trigger == Trigger.OnClick) Send();
	}

	void OnPress(bool isDown) {
		if (trigger == (isDown ? Trigger.OnPress : Trigger.OnRelease)) Send();
	}

	// The message goes to the target, or to this button's object when no target is set.
	void Send() {
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject go = target != null ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
