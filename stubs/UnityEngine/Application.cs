// Stand-in for UnityEngine.Application: scene loading by name, the platform, OpenURL recorded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, WP8Player }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai,
		Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian
	}

	public static class Application
	{
		static string pendingLevel;

		// Called with the scene's name once a LoadLevel has cleared the old scene, so the host part can
		// place the new scene's objects (not part of Unity's API).
		public static Action<string> sceneLoaded;
		// Every address OpenURL was given (not part of Unity's API).
		public static readonly List<string> openedURLs = new List<string>();

		public static string loadedLevelName { get; private set; } = "";
		public static bool isLoadingLevel { get { return pendingLevel != null; } }
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.WP8Player; } }
		public static SystemLanguage systemLanguage = FromCulture(CultureInfo.CurrentUICulture);
		public static int targetFrameRate = -1;

		static SystemLanguage FromCulture(CultureInfo culture)
		{
			if (culture.TwoLetterISOLanguageName == "zh") return SystemLanguage.Chinese;
			foreach (SystemLanguage l in Enum.GetValues(typeof(SystemLanguage)))
				if (l.ToString() == culture.EnglishName.Split(' ')[0]) return l;
			return culture.Name == "" ? SystemLanguage.English : SystemLanguage.Unknown;
		}

		// The scene changes at the end of the frame, as in the engine.
		public static void LoadLevel(string name) { pendingLevel = name; }

		internal static void FinishLoad()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in GameObject.SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList())
				PlayerLoop.DestroyNow(g);
			loadedLevelName = name;
			Debug.Log("Loaded scene " + name);
			if (sceneLoaded != null) sceneLoaded(name);
		}

		public static void OpenURL(string url) { openedURLs.Add(url); }
		public static void Quit() { Debug.Log("Application.Quit"); }

		internal static void Reset()
		{
			pendingLevel = null;
			loadedLevelName = "";
			openedURLs.Clear();
		}
	}
}
