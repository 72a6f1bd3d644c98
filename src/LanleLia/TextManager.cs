using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LanleLia.Text
{
	/// <summary>
	/// The game's texts in the language of Application.systemLanguage, read from
	/// StreamingAssets/&lt;Language&gt;.txt (one Key=Text a line); English where that language has none.
	/// </summary>
	public class TextManager
	{
		private static TextManager instance;

		private SystemLanguage language;
		private Dictionary<string, string> texts = new Dictionary<string, string>();

		private TextManager(SystemLanguage language)
		{
			this.language = language;
			string path = Path.Combine(Application.streamingAssetsPath, language + ".txt");
			if (!File.Exists(path))
				path = Path.Combine(Application.streamingAssetsPath, SystemLanguage.English + ".txt");
			foreach (string line in File.ReadAllLines(path))
			{
				int split = line.IndexOf('=');
				if (split > 0)
					texts[line.Substring(0, split)] = line.Substring(split + 1);
			}
		}

		/// <summary>
		/// The instance for the current Application.systemLanguage; a new one when the language changed.
		/// </summary>
		public static TextManager GetInstance()
		{
			if (instance == null || instance.language != Application.systemLanguage)
				instance = new TextManager(Application.systemLanguage);
			return instance;
		}

		public string GetText(string key)
		{
			string text;
			return texts.TryGetValue(key, out text) ? text : key;
		}

		/// <summary>
		/// True for a language whose letters the game's font lacks.
		/// </summary>
		public bool needSpecialFont()
		{
			return language == SystemLanguage.Russian;
		}
	}
}
