// Stand-in for the Unity engine (not Unity's code): art, sound, physics and text components that keep
// what the scripts set; nothing is drawn, heard or simulated.
namespace UnityEngine {

	public class Texture : Object { }

	public class AudioClip : Object { }

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material = new Material();

		// Each renderer of a copy gets its own material, as renderer.material gives in Unity.
		internal override void Cloned() {
			Material m = new Material();
			m.color = material.color;
			m.mainTexture = material.mainTexture;
			material = m;
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public bool useGravity = true;
	}

	public class Collider : Component { }

	public class Collision {
		public readonly GameObject gameObject;

		public Collision(GameObject other) {
			gameObject = other;
		}

		public Transform transform { get { return gameObject.transform; } }
	}

	public class GUIText : Component {
		public string text;
	}

	public class Animation : Component {
		// The clip last asked to play.
		public string playing;

		public void Play(string animation) {
			playing = animation;
		}
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public float volume = 1.0f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
