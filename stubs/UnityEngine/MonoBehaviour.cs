// Stand-in for Unity's MonoBehaviour: lifecycle state, coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal int born;

		// Awake once on first activation, then OnEnable when enabled.
		internal void Wake() {
			if (!awoken) {
				awoken = true;
				Host.Call(this, "Awake");
			}
			if (on && !destroyed && go.activeInHierarchy) Host.Call(this, "OnEnable");
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Host.Start(this, routine);
		public Coroutine StartCoroutine(string methodName, object value = null) {
			if (Host.Find(GetType(), methodName, value) is MethodInfo m && Host.Invoke(this, m, value) is IEnumerator e)
				return Host.Start(this, e);
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}
		public void StopAllCoroutines() => Host.Stop(c => c.owner == this);
	}
}
