// Stand-in for UnityEngine.Resources: assets the host part registers, text files from src/Resources, else blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; private set; }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Registers an asset under its Resources path (not part of Unity's API). A GameObject becomes a
		// prefab: it leaves the scene, and only its Instantiate clones run.
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go)
			{
				go.transform.SetParentRaw(null);
				go.MarkAsset();
			}
			assets[path] = asset;
		}

		// Folders searched for text files: the one beside the program, then src/Resources above it.
		static IEnumerable<string> Folders()
		{
			yield return Path.Combine(AppContext.BaseDirectory, "Resources");
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				yield return Path.Combine(d.FullName, "src", "Resources");
		}

		static TextAsset LoadText(string path)
		{
			foreach (string folder in Folders())
				foreach (string ext in new[] { ".xml", ".txt", ".json", ".csv", ".bytes" })
				{
					string file = Path.Combine(folder, path + ext);
					if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
				}
			return null;
		}

		public static Object Load(string path)
		{
			if (assets.TryGetValue(path, out Object o) && o) return o;
			TextAsset text = LoadText(path);
			if (text != null) return text;
			return Placeholder(path, typeof(GameObject));
		}

		public static Object Load(string path, Type type)
		{
			if (assets.TryGetValue(path, out Object o) && o && type.IsInstanceOfType(o)) return o;
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				TextAsset text = LoadText(path);
				if (text != null) return text;
			}
			return Placeholder(path, type);
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		// A blank asset of the asked type, kept so later loads give the same one.
		static Object Placeholder(string path, Type type)
		{
			Object blank;
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				var go = new GameObject(Path.GetFileName(path));
				go.MarkAsset();
				blank = go;
			}
			else blank = (Object)Activator.CreateInstance(type, true);
			blank.name = Path.GetFileName(path);
			assets[path] = blank;
			return blank;
		}

		public static void UnloadUnusedAssets() { }

		internal static void Reset() { assets.Clear(); }
	}
}
