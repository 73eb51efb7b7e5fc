// The host's part of the first scene: places the boot scene, runs the player loop and prints the log until
// GameManager has opened its first scene (the intro cinematic on a new save, else the title scene).
using System;
using UnityEngine;

static class Program
{
	const int frameLimit = 3600;

	static int Main()
	{
		BootScene.Place();
		if (!BootScene.RunToFirstScene(frameLimit)) {
			Console.WriteLine("No scene opened within " + frameLimit + " frames.");
			return 1;
		}
		SavedProperties saved = GameManager.Instance.GetGameStatus().savedProperties;
		Console.WriteLine("First scene: " + Application.loadedLevelName + ", menu asked for: " + GameManager.Instance.GetInterfaceToLoad()
			+ ", quality " + saved.quality + ", language " + (SuportedLanguages)saved.language);
		return 0;
	}
}
