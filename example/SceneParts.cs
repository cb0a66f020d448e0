using UnityEngine;

// Blank-art parts every area's builders use (each file says `using static SceneParts;`).
static class SceneParts {
	public static GameObject Node(string name, Transform parent, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent;
		}
		go.SetActive(active);
		return go;
	}

	// On an inactive node the component wakes only when the node is shown.
	public static T Add<T>(string name, Transform parent, bool active = true) where T : Component {
		return Node(name, parent, active).AddComponent<T>();
	}

	// A tap sends functionName to target (to the button itself when target is null).
	public static GameObject Button(string name, Transform parent, GameObject target, string functionName) {
		UIButtonMessage b = Add<UIButtonMessage>(name, parent);
		b.target = target;
		b.functionName = functionName;
		return b.gameObject;
	}

	// A popup's Confirm button (sending confirm, none when it is null) and its Close button.
	public static void ConfirmAndClose(Component popup, string confirm = "OnConfirm") {
		if (confirm != null) {
			Button("Confirm", popup.transform, popup.gameObject, confirm);
		}
		Button("Close", popup.transform, popup.gameObject, "OnClose");
	}

	// An on/off switch under target: a tap tells target's functionName the new state.
	public static SnipUISwitcher Switch(string name, Component target, string functionName) {
		SnipUISwitcher s = Add<SnipUISwitcher>(name, target.transform);
		s.target = target.gameObject;
		s.functionName = functionName;
		s.sprite = s.gameObject.AddComponent<UISprite>();
		return s;
	}
}
