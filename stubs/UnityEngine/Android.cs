// Stand-in for Unity's Android bridge, and the billing stand-in: there is no Java side, so every Call on the
// activity is only recorded; "Pay" answers unpaid (returns default, never calls back OnPurchased).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		static readonly AndroidJavaObject activity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");

		// Every Call on any stand-in Java object, in order (not part of Unity's API).
		public static readonly List<(string method, object[] args)> calls = new List<(string, object[])>();

		readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args) { calls.Add((methodName, args)); }
		public T Call<T>(string methodName, params object[] args)
		{
			calls.Add((methodName, args));
			return default(T);
		}

		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && activity is T a) return a;
			return default(T);
		}
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
