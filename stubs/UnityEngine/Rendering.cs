// Stand-in for Unity's rendering types: renderers, materials, meshes, text meshes, cameras and GUI; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Sprite : Object
	{
		Sprite() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Texture mainTexture;

		internal Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		// An unset colour reads white, as the default tint is.
		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}
	}

	public class Renderer : Component
	{
		Material shared;
		bool instanced;

		public bool enabled = true;

		// The first read of material gives this renderer its own copy, as Unity does.
		public Material material
		{
			get
			{
				if (!instanced)
				{
					string n = shared != null ? shared.name : "Default-Diffuse";
					shared = shared != null ? new Material(shared) : new Material();
					shared.name = n + " (Instance)";
					instanced = true;
				}
				return shared;
			}
			set { shared = value; instanced = true; }
		}
		public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }
		public Material[] materials { get { return new[] { material }; } set { material = value.FirstOrDefault(); } }

		// A text mesh's bounds grow with its text; other renderers span the object's scale.
		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				TextMesh text = GetComponent<TextMesh>();
				if (text == null) return new Bounds(transform.position, scale);
				string[] lines = (text.text ?? "").Split('\n');
				float width = lines.Max(l => l.Length) * 0.5f * text.characterSize * scale.x;
				float height = lines.Length * text.characterSize * scale.y;
				return new Bounds(transform.position, new Vector3(width, height, 0f));
			}
		}

		// A clone reads the original's material as shared until it asks for its own.
		protected internal override void AfterClone() { instanced = false; }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1f;
		public int fontSize;
	}

	public sealed class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		int[] tris = new int[0];

		public Mesh() { }
		internal Mesh(Mesh source) { name = source.name; verts = source.verts; uvs = source.uvs; tris = source.tris; }

		// Arrays are copied in and out, as Unity's are.
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
		public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }
	}

	public sealed class MeshFilter : Component
	{
		Mesh shared;
		bool instanced;

		// The first read of mesh gives this filter its own copy, as Unity does.
		public Mesh mesh
		{
			get
			{
				if (!instanced)
				{
					string n = shared != null ? shared.name : "";
					shared = shared != null ? new Mesh(shared) : new Mesh();
					shared.name = n + " Instance";
					instanced = true;
				}
				return shared;
			}
			set { shared = value; instanced = true; }
		}
		public Mesh sharedMesh { get { return shared; } set { shared = value; instanced = false; } }

		protected internal override void AfterClone() { instanced = false; }
	}

	// Screen mapping without a lens: the screen centre looks along the camera's forward axis; one world unit
	// at distance d spans Screen.height / (2 * h) pixels, h being orthographicSize or d * tan(fieldOfView / 2).
	public sealed class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f, fieldOfView = 60f, depth;
		public int cullingMask = -1;

		public static Camera main
		{
			get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
		}

		float PixelsPerUnit(float distance)
		{
			float half = orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return Screen.height / (2f * half);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformDirection(position - transform.position);
			float ppu = PixelsPerUnit(local.z);
			return new Vector3(Screen.width * 0.5f + local.x * ppu, Screen.height * 0.5f + local.y * ppu, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float ppu = PixelsPerUnit(position.z);
			var local = new Vector3((position.x - Screen.width * 0.5f) / ppu, (position.y - Screen.height * 0.5f) / ppu, position.z);
			return transform.TransformPoint(local);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
			Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}
	}

	// Immediate-mode GUI: draws nothing, and no button is ever pressed.
	public class GUI
	{
		public static void Label(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
		public static void DrawTexture(Rect position, Texture image) { }
	}
}
