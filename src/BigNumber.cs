/*
 * Formats an int as a short display string with one truncated decimal. When the I2 current
 * language is either Chinese variant it uses 万 and 千万 units; otherwise it uses K and M.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigNumber : MonoBehaviour
{
	public static void showBigNumber(Text text, int num)
	{
		text.text = getBigNumber(num);
	}

	public static string getBigNumber(int num)
	{
		string text = string.Empty;
		if (I2.Loc.LocalizationManager.CurrentLanguage == "Chinese (Simplified)" || I2.Loc.LocalizationManager.CurrentLanguage == "Chinese (Traditional)")
		{
			if (num < 10000)
			{
				text = string.Empty + num;
			}
			else if (num < 10000000)
			{
				// Digits past the first decimal are dropped, not rounded: 12345 gives 1.2万, and
				// 19999 gives 1.9万.
				text = num / 10000 + "." + num % 10000 / 1000 + "万";
			}
			else
			{
				text = num / 10000000 + "." + num % 10000000 / 1000000 + "千万";
			}
		}
		else if (num < 1000)
		{
			text = string.Empty + num;
		}
		else if (num < 1000000)
		{
			text = num / 1000 + "." + num % 1000 / 100 + "K";
		}
		else
		{
			text = num / 1000000 + "." + num % 1000000 / 100000 + "M";
		}
		return text;
	}
}
