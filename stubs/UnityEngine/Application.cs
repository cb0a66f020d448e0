// Stand-in for Unity's Application and AsyncOperation: scene loads from the host's builders, Quit and OpenURL recorded.
namespace UnityEngine {
	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isLoadingLevel => Host.pendingScene != null;
		// Replaces the scene at the end of the frame (at once outside a frame).
		public static void LoadLevel(string name) => Host.Queue(name, null);
		public static AsyncOperation LoadLevelAsync(string name) {
			var op = new AsyncOperation();
			return Host.Queue(name, op) ? op : null;
		}
		public static void Quit() => Host.QuitRequested = true;
		public static void OpenURL(string url) => Host.OpenedUrls.Add(url);
	}

	public sealed class AsyncOperation : YieldInstruction {
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}
