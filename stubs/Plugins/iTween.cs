// Stand-in for iTween: a tween component added to the target moves its position, scale or a value over `time` seconds of game time after `delay`, then sends `oncomplete`.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInQuad, easeInQuart, easeInOutQuart, easeOutBack }

	enum Kind { Move, Scale, Value }

	Kind kind;
	Hashtable args;
	float time = 1f, delay, elapsed;
	EaseType easeType = EaseType.linear;
	bool local, running;
	Vector3[] points;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) {
		MoveTo(target, Hash("position", position, "time", time));
	}

	// Keys: position or path (Vector3[]), islocal, time, delay, easetype, oncomplete...
	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, Kind.Move, args);
	}

	// Keys: scale, or x/y/z for single axes; time, delay, easetype, oncomplete...
	public static void ScaleTo(GameObject target, Hashtable args) {
		Launch(target, Kind.Scale, args);
	}

	// Keys: from, to (float, Vector3 or Color), onupdate, onupdatetarget, time, delay, oncomplete...
	public static void ValueTo(GameObject target, Hashtable args) {
		Launch(target, Kind.Value, args);
	}

	// A new tween replaces a running tween of the same kind on the same object.
	static void Launch(GameObject target, Kind kind, Hashtable args) {
		foreach (iTween old in target.GetComponents<iTween>()) {
			if (old.kind == kind && old.enabled) {
				old.enabled = false;
				Destroy(old);
			}
		}
		iTween tw = target.AddComponent<iTween>();
		tw.kind = kind;
		tw.args = args;
		if (args.Contains("time")) tw.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tw.delay = Convert.ToSingle(args["delay"]);
		if (args.Contains("easetype")) tw.easeType = (EaseType)args["easetype"];
		if (args.Contains("islocal")) tw.local = (bool)args["islocal"];
	}

	void Update() {
		if (args == null) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!running) {
			running = true;
			points = StartPoints();
		}
		float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		Apply(Ease(t));
		if (t >= 1f) {
			enabled = false;
			Destroy(this);
			Send("oncomplete", "oncompletetarget", args["oncompleteparams"]);
		}
	}

	// The points the value passes through, taken when the tween starts moving.
	Vector3[] StartPoints() {
		if (kind == Kind.Move) {
			Vector3 now = local ? transform.localPosition : transform.position;
			if (args["path"] is Vector3[] path) return path;
			return new Vector3[] { now, args.Contains("position") ? (Vector3)args["position"] : now };
		}
		if (kind == Kind.Scale) {
			Vector3 now = transform.localScale;
			Vector3 end = args.Contains("scale") ? (Vector3)args["scale"] : now;
			if (args.Contains("x")) end.x = Convert.ToSingle(args["x"]);
			if (args.Contains("y")) end.y = Convert.ToSingle(args["y"]);
			if (args.Contains("z")) end.z = Convert.ToSingle(args["z"]);
			return new Vector3[] { now, end };
		}
		return null;
	}

	void Apply(float e) {
		if (kind == Kind.Value) {
			Send("onupdate", "onupdatetarget", Value(args["from"], args["to"], e));
			return;
		}
		// Along a path, each leg between two points takes an equal share of the time; an easing
		// that overshoots carries on past the end leg.
		int legs = points.Length - 1;
		Vector3 v = points[0];
		if (legs > 0) {
			float f = e * legs;
			int i = Mathf.Min((int)Mathf.Clamp(f, 0f, legs), legs - 1);
			v = points[i] + (points[i + 1] - points[i]) * (f - i);
		}
		if (kind == Kind.Scale) transform.localScale = v;
		else if (local) transform.localPosition = v;
		else transform.position = v;
	}

	static object Value(object from, object to, float e) {
		if (from is Vector3 a) return a + ((Vector3)to - a) * e;
		if (from is Color c) {
			Color d = (Color)to;
			return new Color(c.r + (d.r - c.r) * e, c.g + (d.g - c.g) * e, c.b + (d.b - c.b) * e, c.a + (d.a - c.a) * e);
		}
		float x = Convert.ToSingle(from);
		return x + (Convert.ToSingle(to) - x) * e;
	}

	void Send(string methodKey, string targetKey, object arg) {
		string method = args[methodKey] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject target = args[targetKey] as GameObject ?? gameObject;
		if (arg != null) target.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}

	float Ease(float t) {
		switch (easeType) {
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeInQuart: return t * t * t * t;
		case EaseType.easeInOutQuart:
			return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * (1f - t) * (1f - t) * (1f - t) * (1f - t);
		case EaseType.easeOutBack:
			// Overshoots the end by about 10% before settling.
			float s = 1.70158f, u = t - 1f;
			return 1f + u * u * ((s + 1f) * u + s);
		default: return t;
		}
	}
}
