using System.Collections.Generic;
using UnityEngine;

// Shown texts by key, read from Resources/Language/<vi|en>.txt: one "key=value" a line, "\n" in a value is a line break.
public static class LanguageManager {
	private static Dictionary<string, string> texts = new Dictionary<string, string> ();

	public static void LoadLanguageFile (Language language) {
		texts.Clear ();
		TextAsset file = Resources.Load (language == Language.English ? "Language/en" : "Language/vi", typeof(TextAsset)) as TextAsset;
		foreach (string line in file.text.Split ('\n')) {
			int i = line.IndexOf ('=');
			if (i > 0)
				texts [line.Substring (0, i).Trim ()] = line.Substring (i + 1).TrimEnd ('\r').Replace ("\\n", "\n");
		}
	}

	// An unknown key is shown as the key itself.
	public static string GetText (string key) {
		string text;
		return texts.TryGetValue (key, out text) ? text : key;
	}
}
