// Stand-in for Unity's GameObject: components, activation (Awake/OnEnable/OnDisable), Find, messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, prefab, keep;
		/// <summary>
		/// Any string is accepted, where Unity throws on assigning a tag that the project does not
		/// define.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Add(transform);
			Host.objects.Add(this);
		}

		internal bool IsPrefab => transform.root.gameObject.prefab;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			if (was != activeInHierarchy) Host.Activate(this, !was);
		}

		internal void Add(Component c) {
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb) {
				mb.born = Time.frameCount;
				Host.behaviours.Add(mb);
			}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) is null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type, true);
			Add(c);
			if (c is MonoBehaviour mb && activeInHierarchy) mb.Wake();
			return c;
		}

		public T GetComponent<T>() => GetComponent(typeof(T)) is T t ? t : default;
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T[] GetComponents<T>() {
			var list = new List<T>();
			foreach (Component c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() {
			if (activeInHierarchy && GetComponent<T>() is T t && t != null) return t;
			foreach (Transform c in transform.children) {
				T r = c.gameObject.GetComponentInChildren<T>();
				if (r != null) return r;
			}
			return default;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool all) {
			if (!all && !activeInHierarchy) return;
			foreach (Component c in components) if (c is T t) list.Add(t);
			foreach (Transform c in transform.children) c.gameObject.Collect(list, all);
		}

		// Calls the named method (public or not, 0 or 1 parameter) on every MonoBehaviour of an active object.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool found = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && Host.Find(mb.GetType(), methodName, value) is MethodInfo m) {
						found = true;
						Host.Call(mb, m, value);
					}
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		// Active scene objects by name, or by a "parent/child" path.
		public static GameObject Find(string name) {
			string[] parts = name.Split('/');
			foreach (GameObject g in Host.objects) {
				if (!g.activeInHierarchy || g.IsPrefab) continue;
				Transform t = g.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
				if (i < 0 || i == 0 && parts[0] == "" && t == null) return g;
			}
			return null;
		}
		/// <summary>
		/// An undefined tag gives an empty array here, where Unity throws for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Host.objects.FindAll(g => g.tag == tag && g.activeInHierarchy && !g.IsPrefab).ToArray();
	}
}
