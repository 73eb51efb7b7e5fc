// Stand-in for Unity's Input: keys, buttons, axes, mouse and touches are set by the host part through the
// Set* methods below (not part of Unity's API), between frames. "Down"/"Up" hold during the next frame only.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		// Per control: held now, and the frame in which it last went down or up.
		sealed class State { public bool held; public int changedFrame = -1; }

		static readonly Dictionary<string, State> states = new Dictionary<string, State>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		static State Get(string control)
		{
			State s;
			if (!states.TryGetValue(control, out s)) states[control] = s = new State();
			return s;
		}
		static void Set(string control, bool down)
		{
			State s = Get(control);
			if (s.held == down) return;
			s.held = down;
			s.changedFrame = Time.frameCount + 1;
		}
		static bool Held(string control) { return Get(control).held; }
		static bool Went(string control, bool down) { State s = Get(control); return s.held == down && s.changedFrame == Time.frameCount; }

		public static bool GetKey(KeyCode key) { return Held(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return Went(key.ToString(), true); }
		public static bool GetKeyUp(KeyCode key) { return Went(key.ToString(), false); }
		public static bool GetButton(string buttonName) { return Held("button " + buttonName); }
		public static bool GetButtonDown(string buttonName) { return Went("button " + buttonName, true); }
		public static bool GetButtonUp(string buttonName) { return Went("button " + buttonName, false); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }

		// Host part's controls (not part of Unity's API).
		public static void SetKey(KeyCode key, bool down) { Set(key.ToString(), down); }
		public static void SetButton(string buttonName, bool down) { Set("button " + buttonName, down); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		// Mouse button 0 also drives the "Fire1" button, as Unity's default input settings do.
		public static void SetMouse(int button, bool down, Vector3 position)
		{
			mousePosition = position;
			SetKey(KeyCode.Mouse0 + button, down);
			if (button == 0) SetButton("Fire1", down);
		}
		public static void SetTouches(params Touch[] touches) { touchList = touches.ToArray(); }
		// Releases everything (not part of Unity's API).
		public static void Reset()
		{
			states.Clear();
			axes.Clear();
			touchList = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}
}
