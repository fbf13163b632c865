// Stand-in for the Unity engine (not Unity's code): the objects of the running scene, the frame loop
// that calls the scripts' messages, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime { get; private set; }
		public static float timeScale = 1.0f;
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		internal static double time;

		/// <summary>
		/// Not Unity's API: the host's call that plays one frame of the given seconds. Pending
		/// Awake (with OnEnable) then Start, then Update of the active, enabled behaviours, then
		/// the coroutines that are due.
		/// </summary>
		public static void Frame(float seconds) {
			deltaTime = seconds * timeScale;
			time += deltaTime;
			realtimeSinceStartup += seconds;
			frameCount++;
			Input.NewFrame();
			Scene.Frame();
		}
	}

	static class Scene {
		internal static readonly List<GameObject> objects = new List<GameObject>();

		sealed class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double until;
		}

		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					if (c is MonoBehaviour) found.Add((MonoBehaviour)c);
				}
			}
			return found;
		}

		internal static void Frame() {
			// Every pending Awake comes before any Start; objects made by them get theirs next round.
			bool pending = true;
			while (pending) {
				pending = false;
				foreach (MonoBehaviour b in Behaviours()) {
					if (b.awoken || !b || !b.gameObject.activeInHierarchy) continue;
					b.awoken = true;
					pending = true;
					Call(b, "Awake");
					if (b.enabled && b) Call(b, "OnEnable");
				}
				foreach (MonoBehaviour b in Behaviours()) {
					if (!b.awoken || b.started || !b.enabled || !b || !b.gameObject.activeInHierarchy) continue;
					b.started = true;
					pending = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b && b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
			}
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) {
					routines.Remove(r);
				} else if (r.frame < Time.frameCount && Time.time >= r.until - 1e-6 && !Step(r)) {
					routines.Remove(r);
				}
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine();
			r.owner = owner;
			r.body = body;
			if (Step(r)) routines.Add(r);
		}

		// Runs to the next yield: null waits a frame, WaitForSeconds waits scaled time.
		static bool Step(Routine r) {
			if (!r.body.MoveNext()) return false;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = Time.frameCount;
			r.until = wait == null ? 0 : Time.time + wait.seconds;
			return true;
		}

		/// <summary>
		/// Calls a script's method by name, public or private, as the engine does; false when the
		/// behaviour has none.
		/// </summary>
		internal static bool Call(MonoBehaviour b, string name, object value = null) {
			string key = b.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (MethodInfo each in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (each.Name == name && each.GetParameters().Length <= 1) m = each;
					}
				}
				methods[key] = m;
			}
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}

		// OnEnable or OnDisable for the awoken behaviours of an object and its active children.
		internal static void Activated(GameObject go, bool on) {
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken && b.enabled) Call(b, on ? "OnEnable" : "OnDisable");
			}
			foreach (Transform t in go.transform.children.ToArray()) {
				if (t.gameObject.activeSelf) Activated(t.gameObject, on);
			}
		}

		internal static void Remove(GameObject go) {
			objects.Remove(go);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform t in go.transform.children.ToArray()) Remove(t.gameObject);
		}
	}
}
