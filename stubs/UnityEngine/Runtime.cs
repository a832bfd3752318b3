// Stand-in for the Unity engine: time, input, screen, application, log, saved preferences and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets what is pressed; a key is down for one frame, axes and buttons hold their value.
	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly List<Touch> touches = new List<Touch>();

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// An axis that was never set reads 0 here, whereas Unity reports an error for an axis name
		/// not defined in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetButton(string buttonName) { return GetAxis(buttonName) != 0f; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void TouchDown(Vector2 position)
		{
			touches.Clear();
			touches.Add(new Touch { position = position, phase = TouchPhase.Began });
		}
		public static void TouchUp()
		{
			for (int i = 0; i < touches.Count; i++) touches[i] = new Touch { position = touches[i].position, phase = TouchPhase.Ended };
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			touches.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touches.Count; i++) touches[i] = new Touch { position = touches[i].position, phase = TouchPhase.Stationary };
		}

		internal static void Reset()
		{
			keysDown.Clear();
			axes.Clear();
			touches.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size, unlike Unity, which gives the current window or display size in pixels.
		/// </summary>
		public static int width = 720;
		public static int height = 1280;
	}

	public static class Application
	{
		// The engine writes the preferences when the application quits.
		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept in the JSON file named by the PLAYERPREFS_PATH environment variable (by default
	// PlayerPrefs.json beside the build); read at first use, written by Save.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> data;

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); }
		}

		static Dictionary<string, string> Data
		{
			get
			{
				if (data == null) {
					data = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return data;
			}
		}

		public static void SetString(string key, string value) { Data[key] = value; }
		public static string GetString(string key) { return Data.TryGetValue(key, out string v) ? v : ""; }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteAll() { Data.Clear(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }

		internal static void Reset() { data = null; }
	}

	// Text assets are the files under Resources/ beside the build; other assets are the ones the host
	// registered under their path.
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset)
		{
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			assets[path] = asset;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (assets.TryGetValue(path, out Object asset) && systemTypeInstance.IsInstanceOfType(asset)) return asset;
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(full) };
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return assets.Where(a => a.Key.StartsWith(path + "/") && a.Value is T).OrderBy(a => a.Key, StringComparer.Ordinal).Select(a => (T)a.Value).ToArray();
		}

		internal static void Reset() { assets.Clear(); }
	}
}
