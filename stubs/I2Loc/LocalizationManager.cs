// Stand-in for I2 Localization's LocalizationManager: the current language and the term table, read once from the
// game's language source (the CSV text asset Resources/I2Languages: header "Term,<language>...", one term a row).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		public static string CurrentLanguage { get; set; } = "English";

		// The table never changes, so it survives Engine.Reset (which clears the Resources cache).
		static string[] languages;
		static Dictionary<string, string[]> terms;

		public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
		{
			if (terms == null)
				Load();
			string[] row;
			if (Term == null || !terms.TryGetValue(Term, out row))
				return null;
			int col = Array.IndexOf(languages, overrideLanguage ?? CurrentLanguage);
			if (col < 1)
				col = Array.IndexOf(languages, "English");
			return col > 0 && col < row.Length ? row[col] : null;
		}

		static void Load()
		{
			terms = new Dictionary<string, string[]>();
			languages = new string[0];
			TextAsset source = Resources.Load<TextAsset>("I2Languages");
			if (source == null)
				return;
			List<string[]> rows = LocalizationReader.ReadCSV(source.text, ',');
			if (rows.Count == 0)
				return;
			languages = rows[0];
			for (int i = 1; i < rows.Count; i++)
				if (rows[i].Length > 0 && rows[i][0].Length > 0)
					terms[rows[i][0]] = rows[i];
		}
	}
}
