using System;
using System.Reflection;
using UnityEngine;

// Blank-art parts every area's builders use (each file says `using static SceneParts;`).
public static class SceneParts {
	public static GameObject Node(string name, Transform parent, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent;
		}
		go.SetActive(active);
		return go;
	}

	// On an inactive node the component wakes only when the node is shown.
	public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component {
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

	static readonly Type[] widgets = {
		typeof(UILabel), typeof(UISprite), typeof(UISlider), typeof(WeaponUIProgress), typeof(UIWeaponStarController), typeof(UICalcExpression)
	};
	// Fields the code fills in when the popup opens.
	static readonly string[] handedOver = { "pushNotificationObject", "updateGameObject", "luckOfMoneyGameObject", "buyDoubleDailyRewardObject", "cell", "backBtn", "popupParents" };

	// Gives every empty object, transform or widget field of c (and arrays of them, n long) a blank
	// child named after the field; the widgets' own parts are filled too (their arrays 5 long).
	public static T Fill<T>(T c, int n = 7) where T : Component {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (f.GetValue(c) != null || Array.IndexOf(handedOver, f.Name) >= 0
				|| t != typeof(GameObject) && t != typeof(Transform) && Array.IndexOf(widgets, t) < 0) {
				continue;
			}
			if (!f.FieldType.IsArray) {
				f.SetValue(c, Part(f.Name, t, c.transform));
				continue;
			}
			Array a = Array.CreateInstance(t, n);
			for (int i = 0; i < n; i++) {
				a.SetValue(Part(f.Name + i, t, c.transform), i);
			}
			f.SetValue(c, a);
		}
		return c;
	}

	static object Part(string name, Type t, Transform parent) {
		GameObject go = Node(name, parent);
		if (t == typeof(GameObject)) {
			return go;
		}
		if (t == typeof(Transform)) {
			return go.transform;
		}
		return Fill(go.AddComponent(t), 5);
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
