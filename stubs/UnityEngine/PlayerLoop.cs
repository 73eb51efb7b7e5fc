// Stand-in for the engine's player loop. PlayerLoop is not part of Unity's API: the host part (a test,
// the example) calls Frame() to advance one frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<(Object obj, float at)> toDestroy = new List<(Object, float)>();

		// Exceptions thrown by scripts during a frame; the engine logs them and goes on.
		public static readonly List<Exception> exceptions = new List<Exception>();

		internal static void Register(MonoBehaviour b) { behaviours.Add(b); }

		internal static void Report(Exception e)
		{
			exceptions.Add(e);
			Debug.LogError(e.ToString());
		}

		static bool Running(MonoBehaviour b)
		{
			return !b.destroyed && b.awoken && b.enabledState && !b.gameObject.isAsset && b.gameObject.activeInHierarchy;
		}

		// Advances one frame of deltaTime unscaled seconds (default 1/60).
		public static void Frame(float deltaTime = 1f / 60f)
		{
			Time.Advance(deltaTime);
			List<MonoBehaviour> now = behaviours.ToList();
			foreach (MonoBehaviour b in now)
				if (Running(b) && !b.startCalled) { b.startCalled = true; Messages.Call(b, "Start"); }
			if (Time.timeScale > 0)
				foreach (MonoBehaviour b in now) if (Running(b) && b.startCalled) Messages.Call(b, "FixedUpdate");
			foreach (MonoBehaviour b in now) if (Running(b) && b.startCalled) Messages.Call(b, "Update");
			foreach (MonoBehaviour b in now) if (!b.destroyed && b.awoken && !b.gameObject.isAsset) b.RunInvokes();
			foreach (MonoBehaviour b in now) if (!b.destroyed && b.awoken && !b.gameObject.isAsset) b.RunCoroutines();
			foreach (MonoBehaviour b in now) if (Running(b) && b.startCalled) Messages.Call(b, "LateUpdate");
			foreach (MonoBehaviour b in now) if (Running(b) && b.startCalled) Messages.Call(b, "OnGUI");
			foreach (var d in toDestroy.ToList())
				if (d.at <= Time.time) { toDestroy.Remove(d); if (!d.obj.destroyed) DestroyNow(d.obj); }
			Application.FinishLoad();
			behaviours.RemoveAll(b => b.destroyed);
		}

		// Runs frames until the condition holds or maxFrames pass; returns whether it holds.
		public static bool RunUntil(Func<bool> condition, int maxFrames = 6000, float deltaTime = 1f / 60f)
		{
			for (int i = 0; i < maxFrames && !condition(); i++) Frame(deltaTime);
			return condition();
		}

		// Runs frames for the given unscaled seconds.
		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			for (float t = 0; t < seconds; t += deltaTime) Frame(deltaTime);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			toDestroy.Add((obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (GameObject g in go.Hierarchy().Reverse().ToList()) DestroyObject(g);
				go.transform.SetParentRaw(null);
			}
			else if (obj is Transform) { }
			else if (obj is Component c) DestroyComponent(c);
			else obj.destroyed = true;
		}

		static void DestroyObject(GameObject g)
		{
			foreach (Component c in g.components.ToList()) DestroyComponent(c);
			g.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour b)
			{
				b.Disabled();
				b.StopAllCoroutines();
				b.CancelInvoke();
				if (b.awoken) Messages.Call(b, "OnDestroy");
			}
			c.destroyed = true;
			if (!(c is Transform)) c.gameObject.components.Remove(c);
		}

		// Destroys every scene object and clears the loop: a fresh start for the host part (not part of Unity's API).
		public static void Reset()
		{
			foreach (GameObject g in GameObject.SceneObjects().Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
			GameObject.ClearScene();
			behaviours.Clear();
			toDestroy.Clear();
			exceptions.Clear();
			Time.Reset();
			Application.Reset();
			Resources.Reset();
			Input.Reset();
			Debug.lines.Clear();
		}
	}
}
