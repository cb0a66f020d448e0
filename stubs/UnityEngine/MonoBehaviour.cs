// Stand-in for Unity's MonoBehaviour: lifecycle state, coroutines, Invoke.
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

		public Coroutine StartCoroutine(IEnumerator routine) => Host.Start(this, routine, null);
		public Coroutine StartCoroutine(string methodName, object value = null) {
			if (Host.Find(GetType(), methodName, value) is MethodInfo m && Host.Invoke(this, m, value) is IEnumerator e)
				return Host.Start(this, e, methodName);
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}
		public void StopCoroutine(string methodName) => Host.Stop(c => c.owner == this && c.method == methodName);
		public void StopCoroutine(IEnumerator routine) => Host.Stop(c => c.owner == this && c.root == routine);
		public void StopCoroutine(Coroutine routine) => Host.Stop(c => c == routine);
		public void StopAllCoroutines() => Host.Stop(c => c.owner == this && c.method != Invoked);

		const string Invoked = "\0invoke";
		public void Invoke(string methodName, float time) => Host.Start(this, Later(methodName, time), Invoked);
		IEnumerator Later(string methodName, float time) {
			yield return new WaitForSeconds(time);
			Host.Call(this, methodName);
		}
		public void CancelInvoke() => Host.Stop(c => c.owner == this && c.method == Invoked);
	}
}
