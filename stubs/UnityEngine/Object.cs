// Stand-in for the Unity engine (not Unity's code): the base of every engine object, with
// Instantiate, Destroy and DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, an object tests false once it is null or destroyed.
		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		/// <summary>
		/// Clones a GameObject with its children and components; references that point inside the
		/// cloned hierarchy are pointed at the clones.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject)original, map);
			foreach (Object o in map.Values) {
				if (o is Component && !(o is Transform)) Relink(o, map);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject src, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.active = src.active;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = go;
				k.Cloned();
				go.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in src.transform.children) {
				Copy(child.gameObject, map).transform.SetParent(go.transform);
			}
			return go;
		}

		static void Relink(Object o, Dictionary<Object, Object> map) {
			for (Type t = o.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(o);
					Object found;
					if (v is Object && map.TryGetValue((Object)v, out found)) {
						f.SetValue(o, found);
					} else if (v is Object[]) {
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) {
							if (a.GetValue(i) is Object && map.TryGetValue((Object)a.GetValue(i), out found)) a.SetValue(found, i);
						}
						f.SetValue(o, a);
					}
				}
			}
		}

		/// <summary>
		/// Removes a GameObject with its children, or one component; behaviours get OnDisable first.
		/// </summary>
		public static void Destroy(Object obj) {
			if (!obj) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) {
				if (go.activeInHierarchy) Scene.Activated(go, false);
				go.transform.SetParent(null);
				Scene.Remove(go);
			} else if (c != null) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Scene.Call(b, "OnDisable");
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		/// <summary>
		/// Keeps the root of the object's hierarchy when Application.LoadLevel ends the scene.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
			Transform t = target is GameObject ? ((GameObject)target).transform : ((Component)target).transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.kept = true;
		}

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject go in Scene.objects) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType(c)) return c;
				}
			}
			return null;
		}
	}
}
