using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene in statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host part of a test: a fresh engine, a save folder of its own, and the objects a scene or prefab holds.
public abstract class Host : IDisposable
{
	protected readonly string prefsFolder = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));

	protected Host()
	{
		PlayerLoop.Reset();
		Application.sceneLoaded = null;
		PlayerPrefs.folder = prefsFolder;
		AndroidJavaObject.calls.Clear();
	}

	public virtual void Dispose()
	{
		PlayerLoop.Reset();
		if (Directory.Exists(prefsFolder)) Directory.Delete(prefsFolder, true);
	}

	// A scene object named name under parent (or at the root).
	protected static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	protected static T Child<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	// A prefab registered under its Resources path: parts added under it are prefab parts, not scene objects.
	protected static GameObject Prefab(string path)
	{
		var go = new GameObject(Path.GetFileName(path));
		Resources.Register(path, go);
		return go;
	}

	protected static void Frames(int n) { for (int i = 0; i < n; i++) PlayerLoop.Frame(); }

	protected static void Until(Func<bool> condition, string what, int maxFrames = 6000)
	{
		Assert.True(PlayerLoop.RunUntil(condition, maxFrames), "never reached: " + what);
	}
}
