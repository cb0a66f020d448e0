// Stand-in for Unity's asset and small component types (no sound, no drawing, no navigation): AudioClip, AudioSource, Texture, Material, Shader, Renderer, LensFlare, NavMesh, NavMeshAgent, AnimationCurve, and the script attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		// Nothing is ever heard, so nothing is ever playing.
		public bool isPlaying => false;
		public void Play() { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class Texture : Object { }

	public class Shader : Object {
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object {
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) {
			shader = source.shader;
			props = new Dictionary<string, object>(source.props);
		}
		public void SetTexture(string propertyName, Texture texture) => props[propertyName] = texture;
		public Texture GetTexture(string propertyName) => props.TryGetValue(propertyName, out object v) ? v as Texture : null;
		public void SetFloat(string propertyName, float value) => props[propertyName] = value;
		public float GetFloat(string propertyName) => props.TryGetValue(propertyName, out object v) && v is float f ? f : 0;
	}

	public class Renderer : Component {
		public Material sharedMaterial;
		[NonSerialized] Material own;
		// Like Unity, material hands this renderer its own copy of the shared material.
		public Material material {
			get => own ??= sharedMaterial is null ? null : new Material(sharedMaterial);
			set => own = sharedMaterial = value;
		}
	}

	public class LensFlare : Behaviour {
		public float brightness;
	}

	public sealed class NavMesh { }
	public sealed class NavMeshAgent : Behaviour { }

	public struct Keyframe {
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	// Evaluates linearly between its keys, holding the end values outside them.
	public class AnimationCurve {
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public float Evaluate(float time) {
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time) {
					Keyframe a = keys[i - 1], b = keys[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			return keys[keys.Length - 1].value;
		}
	}

	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class HideInInspector : Attribute { }
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
