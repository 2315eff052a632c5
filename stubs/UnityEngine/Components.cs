// Stand-in for the Unity engine (UnityEngine): the values and components that the game's scripts
// use. Art, sound and animation are names only; sounds are printed, and bodies move only where the
// host moves them.
namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(d * a.x, d * a.y, d * a.z); }
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public class Texture2D : Object { }

	public class AudioClip : Object { }

	public class RuntimeAnimatorController : Object { }

	// A screen element; x, y, width and height are its rectangle in pixels, y from the bottom.
	public class GUITexture : Behaviour {
		public Texture2D texture;
		public float x, y, width, height;

		public bool HitTest(Vector3 screenPosition) {
			return screenPosition.x >= x && screenPosition.x < x + width && screenPosition.y >= y && screenPosition.y < y + height;
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class AudioSource : Behaviour {
		public float volume = 1;

		public void PlayOneShot(AudioClip clip) { PlayClipAtPoint(clip, transform.position); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			System.Console.WriteLine("sound: " + clip.name);
		}
	}

	public class Animator : Behaviour {
		public RuntimeAnimatorController runtimeAnimatorController;
	}

	// No physics: the body keeps its gravity scale and adds up the forces it is given.
	public class Rigidbody2D : Component {
		public float gravityScale = 1;
		public Vector2 force;

		public void AddForce(Vector2 f) { force = new Vector2(force.x + f.x, force.y + f.y); }
	}

	public class Collider2D : Behaviour { }

	public class Collision2D {
		public Collider2D collider;
	}
}
