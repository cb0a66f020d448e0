// Stand-in for Unity's Object: names, Instantiate (copies the object tree, remapping inner references), Destroy, == null after destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objName = "";
		internal bool destroyed;

		public virtual string name { get => objName; set => objName = value; }

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) {
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original) => Clone(original, false, default, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, true, position, rotation);

		// Destroy happens at the end of the frame (or t simulated seconds later).
		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t) { if (obj) Host.doomed.Add((obj, Host.clock + t)); }
		public static void DestroyImmediate(Object obj) => Host.Kill(obj);
		// The loaded scenes' active game objects (only GameObject is asked for).
		public static Object[] FindObjectsOfType(System.Type type) => Host.objects.FindAll(g => g.activeInHierarchy && !g.IsPrefab).ToArray();
		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}

		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation) {
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src is null) {
				// The copy is shallow, so an instantiated Material shares its property table with
				// the original, where Unity gives the copy its own properties.
				var o = (Object)original.MemberwiseClone();
				o.name += "(Clone)";
				return o;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, null, map);
			foreach (var kv in map)
				if (kv.Key is Component c && !(c is Transform))
					for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
								f.SetValue(kv.Value, Remap(f.GetValue(c), map));
			// The clone starts at the scene root where the original is in the world.
			Transform st = src.transform, ct = copy.transform;
			ct.localPosition = place ? position : st.position;
			ct.localRotation = place ? rotation : st.rotation;
			ct.localScale = st.lossyScale;
			copy.name = src.name + "(Clone)";
			if (copy.activeSelf) Host.Activate(copy, true);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map) {
			var go = new GameObject(src.name) { tag = src.tag, self = src.activeSelf };
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.Attach(parent);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.components.ToArray()) {
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (n is Behaviour b) b.on = ((Behaviour)c).on;
				go.Add(n);
				map[c] = n;
			}
			foreach (Transform ch in st.children.ToArray()) CopyTree(ch.gameObject, t, map);
			return go;
		}

		static object Remap(object v, Dictionary<object, object> map) {
			if (v == null) return null;
			if (map.TryGetValue(v, out object m)) return m;
			if (v is Array a && a.Rank == 1) {
				var n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
				return n;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}
	}
}
