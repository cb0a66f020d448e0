// Stand-in for Unity's Input and KeyCode: keys pressed by the host are down and up during the next frame.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		internal static HashSet<KeyCode> next = new HashSet<KeyCode>(), now = new HashSet<KeyCode>();
		public static bool GetKeyUp(KeyCode key) => now.Contains(key);
	}

	public enum KeyCode {
		Escape = 27, A = 97, B = 98, I = 105, K = 107, L = 108, M = 109, N = 110, P = 112
	}
}
