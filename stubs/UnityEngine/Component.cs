// Stand-in for Unity's Component, Behaviour and MonoBehaviour, with coroutines and Invoke on the stand-in's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectRef;
		public GameObject gameObject { get { return gameObjectRef; } }
		public Transform transform { get { return gameObjectRef.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObjectRef != null ? gameObjectRef.name : base.name; } set { if (gameObjectRef != null) gameObjectRef.name = value; else base.name = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return gameObject.GetComponents(type); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return gameObject.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

		public Camera camera { get { return gameObject.camera; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }

		public bool CompareTag(string t) { return gameObject.tag == t; }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.BroadcastMessage(methodName, value, options); }

		// Called on each component of an Instantiate clone once its fields are copied.
		protected internal virtual void AfterClone() { }
	}

	public class Behaviour : Component
	{
		internal bool enabledState = true;
		public bool enabled
		{
			get { return enabledState; }
			set
			{
				if (value == enabledState) return;
				enabledState = value;
				if (this is MonoBehaviour b && gameObjectRef != null && gameObject.activeInHierarchy && !gameObject.isAsset)
				{
					if (value) b.Activated();
					else b.Disabled();
				}
			}
		}
		public bool isActiveAndEnabled { get { return enabledState && gameObject.activeInHierarchy; } }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal int lastFrame;
		internal float resumeAt;
		internal Coroutine waitingFor;

		// Runs the routine to its next yield and records what it waits for.
		internal void Step()
		{
			lastFrame = Time.frameCount;
			waitingFor = null;
			resumeAt = 0;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { PlayerLoop.Report(e); more = false; }
			if (!more) { done = true; return; }
			object current = routine.Current;
			// WaitForEndOfFrame and WaitForFixedUpdate fall through here to a plain next-frame
			// wait, unlike Unity, which resumes them at the end of the same frame or at the next
			// physics step.
			if (current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
			else if (current is Coroutine c) waitingFor = c;
			else if (current is IEnumerator nested) waitingFor = owner.StartCoroutine(nested);
		}

		internal bool Ready()
		{
			if (lastFrame >= Time.frameCount) return false;
			if (waitingFor != null) return waitingFor.done;
			return Time.time >= resumeAt;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, startCalled, enabledCalled;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<PendingInvoke> invokes = new List<PendingInvoke>();

		internal sealed class PendingInvoke
		{
			public string method;
			public float at, repeat;
		}

		public bool useGUILayout { get; set; }

		internal void Activated()
		{
			if (!awoken)
			{
				awoken = true;
				Messages.Call(this, "Awake");
			}
			if (enabledState && !enabledCalled && !destroyed)
			{
				enabledCalled = true;
				Messages.Call(this, "OnEnable");
			}
		}
		internal void Disabled()
		{
			if (!enabledCalled) return;
			enabledCalled = false;
			Messages.Call(this, "OnDisable");
		}
		internal void Deactivated()
		{
			Disabled();
			StopAllCoroutines();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// The object's active state is not checked, so this stub runs the routine to its first
			// yield even on an inactive object; Unity logs an error and does not start the
			// coroutine.
			var c = new Coroutine { routine = routine, owner = this };
			coroutines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Messages.Invoke(this, methodName, value, out bool found);
			return r is IEnumerator e ? StartCoroutine(e) : null;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines) if (c.routine == routine) c.done = true; }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines)
				if (c.routine.GetType().Name.StartsWith("<" + methodName + ">")) c.done = true;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		internal void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (destroyed || !gameObject.activeInHierarchy) return;
				if (!c.done && c.Ready()) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new PendingInvoke { method = methodName, at = Time.time + time, repeat = -1 });
		}
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new PendingInvoke { method = methodName, at = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking(string methodName) { return invokes.Any(i => i.method == methodName); }
		public bool IsInvoking() { return invokes.Count > 0; }

		internal void RunInvokes()
		{
			foreach (PendingInvoke i in invokes.ToList())
			{
				if (destroyed || !gameObject.activeInHierarchy) return;
				if (!invokes.Contains(i) || Time.time < i.at) continue;
				if (i.repeat > 0) i.at += i.repeat;
				else invokes.Remove(i);
				Messages.Call(this, i.method);
			}
		}

		public static void print(object message) { Debug.Log(message); }
	}

	// Calls a script's methods by name, of any visibility, as the engine's messages do.
	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			found = list.ToArray();
			cache[(type, name)] = found;
			return found;
		}

		internal static object Invoke(MonoBehaviour target, string name, object value, out bool found)
		{
			MethodInfo[] methods = Find(target.GetType(), name);
			found = methods.Length > 0;
			if (!found) return null;
			MethodInfo m = methods.FirstOrDefault(x => x.GetParameters().Length == 1 && value != null && x.GetParameters()[0].ParameterType.IsInstanceOfType(value))
				?? methods.FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1))
				?? methods[0];
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { PlayerLoop.Report(e.InnerException); return null; }
		}

		internal static void Call(MonoBehaviour target, string name)
		{
			object r = Invoke(target, name, null, out bool found);
			if (r is IEnumerator e) target.StartCoroutine(e);
		}

		internal static bool Send(MonoBehaviour target, string name, object value)
		{
			object r = Invoke(target, name, value, out bool found);
			if (r is IEnumerator e) target.StartCoroutine(e);
			return found;
		}
	}
}
