/*
 * Maps the system language Unity reports onto the game's supported set, falling back to English.
 */
using UnityEngine;

/// <summary>
/// The device language as a supported language; English when the device's is not supported.
/// </summary>
public class LanguageDetection
{
	public static SuportedLanguages GetDeviceLanguage()
	{
		switch (Application.systemLanguage) {
			case SystemLanguage.French: return SuportedLanguages.FR;
			case SystemLanguage.Spanish: return SuportedLanguages.ES;
			case SystemLanguage.German: return SuportedLanguages.DE;
			case SystemLanguage.Italian: return SuportedLanguages.IT;
			case SystemLanguage.Russian: return SuportedLanguages.RU;
			case SystemLanguage.Japanese: return SuportedLanguages.JP;
			case SystemLanguage.Korean: return SuportedLanguages.KR;
			// All three Chinese variants share one CN entry, so simplified and traditional devices
			// get the same language.
			case SystemLanguage.Chinese:
			case SystemLanguage.ChineseSimplified:
			case SystemLanguage.ChineseTraditional: return SuportedLanguages.CN;
			case SystemLanguage.Portuguese: return SuportedLanguages.PT;
			// Covers English, Unknown and every unlisted language, such as Dutch.
			default: return SuportedLanguages.EN;
		}
	}
}
