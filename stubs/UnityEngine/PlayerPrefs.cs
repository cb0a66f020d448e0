// Stand-in for Unity's PlayerPrefs: kept in memory; Save writes them as JSON to Host.SavePath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> data = new Dictionary<string, object>();
		static readonly CultureInfo C = CultureInfo.InvariantCulture;

		public static int GetInt(string key, int defaultValue = 0) => data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => data[key] = value;
		public static void SetString(string key, string value) => data[key] = value;
		public static bool HasKey(string key) => data.ContainsKey(key);
		public static void DeleteAll() => data.Clear();

		// Each value is stored as text tagged with its type: "i:3", "s:text".
		public static void Save() {
			// Without a save path, Save writes nothing and the prefs stay in memory only; Unity's
			// Save always writes them to its platform store.
			if (Host.SavePath == null) return;
			var file = new Dictionary<string, string>();
			foreach (var kv in data)
				file[kv.Key] = kv.Value switch { int i => "i:" + i.ToString(C), _ => "s:" + kv.Value };
			File.WriteAllText(Host.SavePath, JsonSerializer.Serialize(file));
		}
		internal static void Load(string path) {
			data.Clear();
			foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))) {
				string v = kv.Value.Substring(2);
				data[kv.Key] = kv.Value[0] == 'i' ? int.Parse(v, C) : (object)v;
			}
		}
	}
}
