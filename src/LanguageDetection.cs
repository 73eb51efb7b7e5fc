using UnityEngine;

// SKELETON
public class LanguageDetection
{
	public static SuportedLanguages GetDeviceLanguage() { return SuportedLanguages.EN; }
}
