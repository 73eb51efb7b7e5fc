// Stand-in for UnityEngine.Object: names, Unity's null rule for destroyed objects, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int instanceId = ++nextId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public int GetInstanceID() { return instanceId; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		/// <summary>
		/// A destroyed object compares == null here, but Equals(null) on it is false; Unity's
		/// Equals also treats a destroyed object as null.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return instanceId; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return Cloner.Clone(go, null);
			if (original is Component c) return Cloner.Clone(c.gameObject, null).GetComponent(c.GetType());
			return Cloner.CloneAsset(original);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = o is GameObject g ? g.transform : (o as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			PlayerLoop.ScheduleDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) PlayerLoop.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child makes its root kept here, whereas Unity keeps only root objects and warns
			// for any other.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in FindObjectsOfType(type)) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in GameObject.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				// Asking for Object (or GameObject) lists only the active GameObjects, not their
				// components, unlike Unity, whose list for Object includes components.
				if (type.IsAssignableFrom(typeof(GameObject))) { found.Add(go); continue; }
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
	}

	// Deep copy of a hierarchy as Instantiate makes it: stand-in components copy all their fields, the
	// project's scripts their serialized ones (public or [SerializeField]); references into the hierarchy
	// point at the clone.
	static class Cloner
	{
		internal static GameObject Clone(GameObject original, Transform parent)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyObjects(original, map);
			foreach (var pair in map)
				if (pair.Key is Component src)
				{
					CopyFields(src, pair.Value, map);
					if (src is Behaviour b) ((Behaviour)pair.Value).enabledState = b.enabledState;
				}
			copy.name = original.name + "(Clone)";
			if (parent != null) copy.transform.parent = parent;
			foreach (var pair in map)
				if (pair.Value is Component c) c.AfterClone();
			copy.AwakeHierarchy();
			return copy;
		}

		static GameObject CopyObjects(GameObject original, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name, true);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.activeSelfState = original.activeSelf;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				map[c] = copy.AddComponentSilently(c.GetType());
			}
			foreach (Transform child in original.transform.children.ToArray())
			{
				GameObject childCopy = CopyObjects(child.gameObject, map);
				childCopy.transform.SetParentRaw(copy.transform);
			}
			return copy;
		}

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && !IsSerialized(f)) continue;
					f.SetValue(dst, CloneValue(f.GetValue(src), map, engine));
				}
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || f.IsLiteral) return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
			Type t = f.FieldType;
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			return true;
		}

		static object CloneValue(object value, Dictionary<Object, Object> map, bool engine)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate) return value;
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map, engine), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) copy.Add(CloneValue(item, map, engine));
				return copy;
			}
			// A struct is returned as it stands, so a hierarchy reference inside it still points
			// at the original, where Unity's serialized copy points it at the clone.
			if (t.IsValueType) return value;
			if (engine || (t.Attributes & TypeAttributes.Serializable) != 0)
			{
				object copy = Activator.CreateInstance(t, true);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, CloneValue(f.GetValue(value), map, engine));
				return copy;
			}
			return value;
		}

		internal static Object CloneAsset(Object original)
		{
			var copy = (Object)Activator.CreateInstance(original.GetType(), true);
			for (Type t = original.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.Name != "<instanceId>k__BackingField" && f.Name != "instanceId") f.SetValue(copy, f.GetValue(original));
			copy.name = original.name + "(Clone)";
			return copy;
		}
	}
}
