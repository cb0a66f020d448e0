// Stand-in for Unity's Input and KeyCode: keys pressed by the host are down and up during the next frame.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		internal static HashSet<KeyCode> next = new HashSet<KeyCode>(), now = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) => now.Contains(key);
		public static bool GetKeyDown(KeyCode key) => now.Contains(key);
		public static bool GetKeyUp(KeyCode key) => now.Contains(key);
	}

	public enum KeyCode {
		None = 0, Escape = 27,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}
}
