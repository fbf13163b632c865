// Stand-in for the Unity engine (not Unity's code): GameObject, its components and messages.
using System.Collections.Generic;

namespace UnityEngine {

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Scene.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		// An object under an inactive parent neither updates nor is found.
		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Scene.Activated(this, value);
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T) return (T)c;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new() {
			// The component is built with its constructor and gets no Awake or OnEnable call here;
			// Unity calls Awake at once when the object is active.
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public static GameObject FindGameObjectWithTag(string tag) {
			// A tag that is not defined gives null here, unlike Unity, which throws.
			foreach (GameObject go in Scene.objects) {
				if (go.tag == tag && go.activeInHierarchy) return go;
			}
			return null;
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value) {
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		/// <summary>
		/// Calls the method of that name, public or private, on each MonoBehaviour of the object.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour && Scene.Call((MonoBehaviour)c, methodName, value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}
}
