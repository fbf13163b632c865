// Stand-in for the Unity engine (not Unity's code): Component, MonoBehaviour and Transform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		/// <summary>
		/// An undefined tag simply gives false here; Unity reports an error for a tag that is not
		/// defined.
		/// </summary>
		public bool CompareTag(string tag) {
			return gameObject.tag == tag;
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		// Called on the copy that Instantiate makes.
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		internal override void Cloned() {
			awoken = false;
			started = false;
		}

		// Runs the routine to its first yield at once; the frame loop resumes it.
		public void StartCoroutine(IEnumerator routine) {
			// This returns nothing, unlike Unity's, which returns a Coroutine handle.
			Scene.StartCoroutine(this, routine);
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public sealed class Transform : Component {
		Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Keeps the world position and rotation, as Unity does.
		public Transform parent {
			get { return mParent; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent(Transform p) {
			if (mParent != null) mParent.children.Remove(this);
			mParent = p;
			if (p != null) p.children.Add(this);
		}

		public Vector3 position {
			get { return mParent == null ? localPosition : mParent.position + mParent.rotation * localPosition; }
			set { localPosition = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * (value - mParent.position); }
		}

		public Quaternion rotation {
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		/// <summary>
		/// Only a direct child's exact name matches here; Unity's lookup also accepts a
		/// slash-separated path.
		/// </summary>
		public Transform FindChild(string name) {
			foreach (Transform c in children) {
				if (c.gameObject.name == name) return c;
			}
			return null;
		}

		// Moves along the object's own axes.
		public void Translate(Vector3 translation) {
			position = position + rotation * translation;
		}
	}
}
