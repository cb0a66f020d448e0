// Stand-in for Unity's Screen: a size the host sets, cursor flags.
namespace UnityEngine {
	public static class Screen {
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 480;
		public static bool showCursor { get; set; } = true;
		public static bool lockCursor { get; set; }
	}
}
