// Stand-in for Unity's Transform: parent/child hierarchy with local and world position, rotation and scale; Matrix4x4 for localToWorldMatrix.
using System.Collections;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		Transform up;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform() { }

		// A new parent keeps the world position, rotation and scale.
		public Transform parent {
			get => up;
			set {
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				bool was = gameObject.activeInHierarchy;
				Attach(value);
				position = pos;
				rotation = rot;
				Vector3 ps = up is null ? Vector3.one : up.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				if (was != gameObject.activeInHierarchy) Host.Activate(gameObject, !was);
			}
		}
		public Transform root => up is null ? this : up.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public int GetChildCount() => children.Count;
		/// <summary>
		/// Walks a copy of the child list, so children moved away during a foreach are still
		/// visited; Unity's enumerator reads live children by index.
		/// </summary>
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		internal void Attach(Transform p) {
			up?.children.Remove(this);
			up = p;
			p?.children.Add(this);
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Vector3 position {
			get => up is null ? localPosition : up.TransformPoint(localPosition);
			set => localPosition = up is null ? value : up.InverseTransformPoint(value);
		}
		public Quaternion rotation {
			get => up is null ? localRotation : up.rotation * localRotation;
			set => localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value;
		}
		public Vector3 lossyScale => up is null ? localScale : Vector3.Scale(up.lossyScale, localScale);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return up is null ? v : up.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 v = Quaternion.Inverse(localRotation) * ((up is null ? p : up.InverseTransformPoint(p)) - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		public Matrix4x4 localToWorldMatrix {
			get {
				var q = localRotation;
				N.Matrix4x4 m = N.Matrix4x4.CreateScale(localScale.x, localScale.y, localScale.z)
					* N.Matrix4x4.CreateFromQuaternion(new N.Quaternion(q.x, q.y, q.z, q.w))
					* N.Matrix4x4.CreateTranslation(localPosition.x, localPosition.y, localPosition.z);
				return new Matrix4x4 { m = up is null ? m : m * up.localToWorldMatrix.m };
			}
		}

		// Child by name, or by a "child/grandchild" path; inactive children count too.
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t is null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) => Find(name);
	}

	public struct Matrix4x4 {
		internal N.Matrix4x4 m;
		public Vector3 MultiplyPoint(Vector3 p) {
			var v = N.Vector4.Transform(new N.Vector3(p.x, p.y, p.z), m);
			return new Vector3(v.X / v.W, v.Y / v.W, v.Z / v.W);
		}
		public Vector3 MultiplyPoint3x4(Vector3 p) {
			var v = N.Vector3.Transform(new N.Vector3(p.x, p.y, p.z), m);
			return new Vector3(v.X, v.Y, v.Z);
		}
	}
}
