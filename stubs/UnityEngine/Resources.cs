// Stand-in for Unity's Resources and TextAsset: prefabs the host registers, else text files under the output's Resources/ folder.
using System;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type systemTypeInstance) {
			if (Host.prefabs.TryGetValue(path, out GameObject p) && p) return systemTypeInstance.IsInstanceOfType(p) ? p : null;
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path), dir = Path.GetDirectoryName(file);
			if (!File.Exists(file)) {
				if (!Directory.Exists(dir)) return null;
				string[] hits = Directory.GetFiles(dir, Path.GetFileName(file) + ".*");
				if (hits.Length == 0) return null;
				file = hits[0];
			}
			// Each call makes a new TextAsset; Unity returns the same loaded asset on repeated
			// loads.
			return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}
}
