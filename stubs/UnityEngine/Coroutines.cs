// Stand-in for Unity's coroutine types: Coroutine, WaitForSeconds, YieldInstruction.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;

		internal bool Due() {
			if (done || Time.frameCount < frame) return false;
			// A yielded AsyncOperation resumes on the next frame like any other value, where Unity
			// waits until the operation finishes.
			return wait switch {
				WaitForSeconds _ => Host.clock + 1e-6 >= until,
				Coroutine c => c.done,
				_ => true
			};
		}

		// Runs until the next yield; a yielded IEnumerator runs nested.
		internal void Advance() {
			while (stack.Count > 0) {
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (System.Exception ex) { Host.Fail(ex); break; }
				if (!more) { stack.Pop(); continue; }
				wait = e.Current;
				if (wait is IEnumerator inner) { stack.Push(inner); continue; }
				frame = Time.frameCount + 1;
				if (wait is WaitForSeconds w) until = Host.clock + w.seconds;
				return;
			}
			done = true;
			Host.Finished(this);
		}
	}
}
