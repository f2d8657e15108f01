// Stand-ins for Unity's static services and attributes. The host sets the screen size, presses keys,
// registers prefabs and names the player-prefs file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class MultilineAttribute : Attribute
	{
		public MultilineAttribute(int lines)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("error: " + message);
		}
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float value { get { return (float)random.NextDouble(); } }
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static bool quitRequested;

		public static void Quit()
		{
			quitRequested = true;
		}
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		/// <summary>
		/// The key counts as pressed during the next frame.
		/// </summary>
		public static void Press(KeyCode key)
		{
			pressed.Add(key);
		}

		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		/// <summary>
		/// Makes a GameObject loadable by path; it leaves the scene and is never awoken or updated.
		/// </summary>
		public static void Register(string path, GameObject prefab)
		{
			prefab.prefab = true;
			Engine.roots.Remove(prefab);
			prefabs[path] = prefab;
		}

		/// <summary>
		/// A registered prefab, else a text file of that path under the program's Resources folder.
		/// </summary>
		public static Object Load(string path)
		{
			GameObject prefab;
			if (prefabs.TryGetValue(path, out prefab))
				return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(file);
			string found = Directory.Exists(dir)
				? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(file))
				: null;
			if (found == null)
				return null;
			TextAsset asset = new TextAsset(File.ReadAllText(found));
			asset.name = Path.GetFileName(file);
			return asset;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	/// <summary>
	/// A plain-text file, one key a line; written on Save and when the host ends.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		/// <summary>
		/// Reads the given file, or starts empty when there is none.
		/// </summary>
		public static void Open(string file)
		{
			path = file;
			values.Clear();
			if (!File.Exists(file))
				return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] part = line.Split('\t');
				if (part.Length == 3)
					values[part[0]] = part[1] == "int" ? (object)int.Parse(part[2]) : part[2];
			}
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static string GetString(string key)
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : "";
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void Save()
		{
			if (path != null)
				File.WriteAllLines(path, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
		}
	}
}
