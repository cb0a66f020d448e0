// Stand-in for Unity's Debug: messages go to Host.Log (and the console when Host.Verbose).
namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) => Host.Write(message);
		public static void LogError(object message) => Host.Write(message);
	}
}
