// Stand-in for the Unity engine (not Unity's code): scene loading, prefs, input, screen, logging.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum KeyCode { None, Escape }

	public static class Application {
		// Scenes are numbered in the order they are first asked for, as the build list numbers them.
		static readonly List<string> levels = new List<string>();
		public static string loadedLevelName;
		public static int loadedLevel;
		// What the game asked of the device; the host reads them, and sets the reachability.
		public static bool quitRequested;
		public static string openedURL;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>
		/// Ends the current scene, all but the objects kept by DontDestroyOnLoad, and records the
		/// level asked for, so that the host builds that scene next.
		/// </summary>
		public static void LoadLevel(string name) {
			if (!levels.Contains(name)) levels.Add(name);
			foreach (GameObject go in Scene.objects.ToArray()) {
				if (go.transform.parent == null && !go.kept) Object.Destroy(go);
			}
			loadedLevelName = name;
			loadedLevel = levels.IndexOf(name);
		}

		public static void LoadLevel(int index) {
			LoadLevel(levels[index]);
		}

		public static void Quit() {
			quitRequested = true;
		}

		public static void OpenURL(string url) {
			openedURL = url;
		}
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue) {
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Input {
		// The keys the host holds down.
		public static readonly List<KeyCode> heldKeys = new List<KeyCode>();
		static readonly List<KeyCode> heldBefore = new List<KeyCode>();
		static readonly List<KeyCode> downKeys = new List<KeyCode>();

		// True only on the first frame the key is held.
		public static bool GetKeyDown(KeyCode key) {
			return downKeys.Contains(key);
		}

		// Called by Time.Frame before the scripts run.
		internal static void NewFrame() {
			downKeys.Clear();
			foreach (KeyCode k in heldKeys) {
				if (!heldBefore.Contains(k)) downKeys.Add(k);
			}
			heldBefore.Clear();
			heldBefore.AddRange(heldKeys);
		}
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public sealed class RequireComponent : Attribute {
		public RequireComponent(Type type) { }
	}
}
