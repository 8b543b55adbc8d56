// Stand-in for I2 Localization's LocalizationManager: the current language; the term tables are not here, so a term has no
// translation (null) and the game's own fallback shows its key.
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		public static string CurrentLanguage { get; set; } = "English";

		public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
		{
			return null;
		}
	}
}
