// Stand-in for Unity's Time: a simulated clock of 1/30 s frames, scaled by timeScale.
namespace UnityEngine {
	public static class Time {
		public static float timeScale { get; set; } = 1;
		public static float time => (float)Host.clock;
		public static float deltaTime => timeScale / 30f;
		public static float smoothDeltaTime => deltaTime;
		public static float realtimeSinceStartup => (float)Host.real;
		public static int frameCount { get; internal set; }
	}
}
