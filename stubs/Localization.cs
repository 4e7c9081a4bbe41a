// Stand-in for the SmartLocalization SDK: a LanguageManager that reads the game's strings files
// (Localization/<language code>.txt, key=value lines, shipped with the game) from the program's folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace SmartLocalization {

	public class SmartCultureInfo {
		public string languageCode;
		public string englishName;
	}

	public class LanguageManager : MonoBehaviour {
		static LanguageManager instance;
		Dictionary<string, string> texts = new Dictionary<string, string>();

		static string Folder => Path.Combine(AppContext.BaseDirectory, "Localization");

		public static LanguageManager Instance {
			get {
				if (instance == null) {
					instance = new GameObject("LanguageManager").AddComponent<LanguageManager>();
					instance.ChangeLanguage("en");
				}
				return instance;
			}
		}

		public List<SmartCultureInfo> GetSupportedLanguages() => Directory.GetFiles(Folder, "*.txt")
			.Select(f => Path.GetFileNameWithoutExtension(f))
			.Select(code => new SmartCultureInfo { languageCode = code, englishName = CultureInfo.GetCultureInfo(code).EnglishName })
			.ToList();

		public void ChangeLanguage(string languageCode) {
			texts = File.ReadAllLines(Path.Combine(Folder, languageCode + ".txt"))
				.Where(line => line.Contains('='))
				.ToDictionary(line => line.Substring(0, line.IndexOf('=')), line => line.Substring(line.IndexOf('=') + 1));
		}

		public string GetTextValue(string key) => texts.TryGetValue(key, out string value) ? value : null;
	}
}
