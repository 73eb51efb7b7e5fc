// Stand-in for UnityEngine.GameObject: components, active state, tags, layers, Find and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public sealed class GameObject : Object
	{
		static readonly List<GameObject> scene = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfState = true;
		internal bool keepOnLoad;
		internal bool isAsset;
		public string tag = "Untagged";
		public int layer;
		public bool isStatic;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] types) : this(name, true)
		{
			foreach (Type t in types) AddComponent(t);
		}
		internal GameObject(string name, bool register)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObjectRef = this;
			components.Add(transform);
			if (register) scene.Add(this);
		}

		internal static void ClearScene() { scene.Clear(); }

		internal static List<GameObject> SceneObjects()
		{
			scene.RemoveAll(g => g.destroyed);
			return scene.Where(g => !g.isAsset).ToList();
		}

		public bool activeSelf { get { return activeSelfState; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfState) return false;
				Transform p = transform.parent;
				return p == null ? true : p.gameObject.activeInHierarchy;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (value == activeSelfState) return;
			var before = Hierarchy().Where(g => g.activeInHierarchy).ToList();
			activeSelfState = value;
			if (value) AwakeHierarchy();
			else
				foreach (GameObject g in before)
					if (!g.activeInHierarchy)
						foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) b.Deactivated();
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (GameObject g in Hierarchy().ToList()) g.SetActive(value);
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return this;
			foreach (Transform c in transform.children.ToList())
				foreach (GameObject g in c.gameObject.Hierarchy()) yield return g;
		}

		// Awake and OnEnable for every behaviour of the hierarchy that is active and not yet woken.
		internal void AwakeHierarchy()
		{
			if (isAsset) return;
			foreach (GameObject g in Hierarchy().ToList())
				if (g.activeInHierarchy)
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) b.Activated();
		}

		internal void MarkAsset()
		{
			foreach (GameObject g in Hierarchy()) g.isAsset = true;
		}

		public Component AddComponent(Type type)
		{
			Component c = AddComponentSilently(type);
			if (c is MonoBehaviour b && activeInHierarchy && !isAsset) b.Activated();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddComponentSilently(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectRef = this;
			components.Add(c);
			if (c is MonoBehaviour b) PlayerLoop.Register(b);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return Hierarchy().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents(type)).ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Hierarchy().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
		}
		/// <summary>
		/// Unity's GetComponentInParent skips inactive GameObjects unless told to include them.
		/// This stub never checks active state, so it can return a component from an inactive
		/// object or parent.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		/// <summary>
		/// Unity logs an error when the tag is not defined in the project's tag list. This stub
		/// only compares strings, so any tag name is accepted.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed) received |= Messages.Send(b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		/// <summary>
		/// The options argument is ignored and each object is sent DontRequireReceiver, so no error
		/// is ever logged. Unity logs one under RequireReceiver when nothing in the hierarchy
		/// receives the message.
		/// </summary>
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (GameObject g in Hierarchy().ToList())
				if (g.activeInHierarchy) g.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}
		/// <summary>
		/// The options argument is ignored here too, so a missing receiver is never reported,
		/// unlike Unity under RequireReceiver.
		/// </summary>
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				GameObject root = SceneObjects().FirstOrDefault(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy);
				if (root == null) return null;
				Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
				return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
			}
			return SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		/// <summary>
		/// Every primitive gets a BoxCollider in this stub. Unity gives a sphere a SphereCollider,
		/// a capsule or cylinder a CapsuleCollider, and a plane or quad a MeshCollider.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			go.AddComponent<BoxCollider>();
			return go;
		}

		public GameObject gameObject { get { return this; } }
	}
}
