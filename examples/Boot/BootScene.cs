// The host's part of the first scene: the boot scene's objects as the engine places them, and the frames
// that carry GameManager to its first scene, with the logo's animation event the engine would play.
using System;
using UnityEngine;

public static class BootScene
{
	// How long the logo animation runs before its closing event.
	public const float logoSeconds = 2f;

	// Places the camera holder and the GameManager object. Each root is filled while inactive and then
	// activated, as a loaded scene wakes its objects with their fields already set.
	public static GameManager Place()
	{
		GameObject holder = new GameObject("CameraHolder");
		holder.SetActive(false);
		CameraManagerGlobal cameras = holder.AddComponent<CameraManagerGlobal>();
		cameras.gui = NewCamera(holder, "GUICamera", 100);
		cameras.popup = NewCamera(holder, "PopupCamera", 200);
		holder.SetActive(true);

		GameObject logo = new GameObject("DeveloperLogo");
		Resources.Register("DeveloperLogo", logo);
		logo.AddComponent<LogoClosed>();

		GameObject managerObject = new GameObject("GameManager");
		managerObject.SetActive(false);
		AllSounds sounds = managerObject.AddComponent<AllSounds>();
		string[] names = Enum.GetNames(typeof(SoundNames));
		sounds.clips = new AudioClip[names.Length];
		for (int i = 0; i < names.Length; i++)
			sounds.clips[i] = new AudioClip(names[i], 1f);
		GameManager manager = managerObject.AddComponent<GameManager>();
		manager.showVideo = true;
		manager.showLogo = true;
		manager.showTitleScreen = true;
		manager.multilanguage = true;
		manager.titleScreenScene = SceneNames.Garage_Small;
		manager.menuToLoad = MenuInterfaces.TitleScreen;
		manager.logo = logo;
		managerObject.SetActive(true);
		return manager;
	}

	static Camera NewCamera(GameObject holder, string name, float height)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = holder.transform;
		go.transform.localPosition = new Vector3(0, height, -10);
		Camera camera = go.AddComponent<Camera>();
		camera.orthographic = true;
		return camera;
	}

	// The boot scene has no name; GameManager's first LoadLevel gives one.
	public static bool FirstSceneOpened()
	{
		return Application.loadedLevelName != "";
	}

	// Runs frames until GameManager has opened its first scene, at most maxFrames; the logo's closing
	// event plays once the logo has been up for logoSeconds. Returns whether the scene opened.
	public static bool RunToFirstScene(int maxFrames)
	{
		float logoSince = -1;
		for (int frame = 0; frame < maxFrames && !FirstSceneOpened(); frame++) {
			PlayerLoop.Frame();
			LogoClosed logo = UnityEngine.Object.FindObjectOfType<LogoClosed>();
			if (logo == null)
				continue;
			if (logoSince < 0)
				logoSince = Time.time;
			else if (Time.time - logoSince >= logoSeconds)
				logo.TriggerLogoClosed();
		}
		return FirstSceneOpened();
	}
}
