using System.Collections.Generic;
using UnityEngine;

// The interface words, read from Resources/words: one "key=text" a line, blanks kept.
public class WordManager {
	Dictionary<string, string> words = new Dictionary<string, string>();

	public WordManager() {
		TextAsset asset = (TextAsset)Resources.Load("words", typeof(TextAsset));
		foreach (string line in asset.text.Split('\n')) {
			int eq = line.IndexOf('=');
			if (eq > 0) {
				words[line.Substring(0, eq)] = line.Substring(eq + 1).TrimEnd('\r');
			}
		}
	}

	// An unknown key is shown as it is, so plain text works as a key too.
	public string GetWord(string key) {
		string word;
		return key != null && words.TryGetValue(key, out word) ? word : key;
	}

	// Turns "\n" escapes into line breaks and drops surrounding blanks.
	public static string Trim(string text) {
		return text.Replace("\\n", "\n").Trim();
	}
}
