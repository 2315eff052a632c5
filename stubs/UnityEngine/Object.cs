// Stand-in for the Unity engine (UnityEngine), which can't be had here: the object model that the
// game's scripts call, written from those calls. Engine.cs runs it; there is no renderer or physics.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// Like the engine's, a destroyed object tests false and equals null.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) {
			return Copy((GameObject)original, null, original.name + "(Clone)");
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			return copy;
		}

		public static void Destroy(Object obj) {
			if(obj is GameObject g){
				Engine.Unlist(g, true);
				// Destroy acts at once here: the object leaves the list and tests false straight
				// away. Unity waits until the end of the current frame.
				g.transform.parent = null;
			}
			else if(obj is Component c){
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		static GameObject Copy(GameObject original, Transform parent, string name) {
			GameObject copy = new GameObject(name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.transform.position = original.transform.position;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.parent = parent;
			// Components are copied field by field, so a reference into the original's hierarchy
			// still points there, where Unity redirects it to the copy. A script whose original
			// had already started is copied as started, so Frame never calls Start on it, while
			// Unity does.
			foreach(Component c in original.components){
				if(!(c is Transform)) copy.components.Add(c.CloneTo(copy));
			}
			foreach(Transform child in original.transform.children){
				Copy(child.gameObject, copy.transform, child.name);
			}
			return copy;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		public GUITexture guiTexture { get { return Get<GUITexture>(); } }
		public GUIText guiText { get { return Get<GUIText>(); } }
		public Rigidbody2D rigidbody2D { get { return Get<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return Get<Collider2D>(); } }

		internal T Get<T>() where T : Component {
			return components.Find(c => c is T) as T;
		}

		public Component GetComponent(string type) {
			return components.Find(c => c.GetType().Name == type);
		}

		public Component AddComponent(string type) {
			return Add(typeof(Object).Assembly.GetType("UnityEngine." + type));
		}

		public T AddComponent<T>() where T : Component {
			return (T)Add(typeof(T));
		}

		Component Add(System.Type type) {
			Component c = (Component)System.Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SetActive(bool value) { activeSelf = value; }

		public void SetActiveRecursively(bool value) {
			activeSelf = value;
			foreach(Transform child in transform.children) child.gameObject.SetActiveRecursively(value);
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag) {
			return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		// Calls the method on every script of an active object; one that returns IEnumerator is started
		// as a coroutine.
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			if(!activeInHierarchy) return;
			bool taken = false;
			foreach(Component c in components.ToArray()){
				MethodInfo m = c is MonoBehaviour ? Engine.Method(c, methodName) : null;
				if(m == null) continue;
				taken = true;
				object result = Engine.Call(m, c, m.GetParameters().Length == 0 ? null : new[] { value });
				if(result is IEnumerator routine) Engine.Run(routine);
			}
			if(!taken && options == SendMessageOptions.RequireReceiver){
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public AudioSource audio { get { return gameObject.Get<AudioSource>(); } }

		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		internal Component CloneTo(GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(string methodName) {
			Engine.Run((IEnumerator)Engine.Call(Engine.Method(this, methodName), this, null));
		}
	}

	// Positions are kept in world space; a parent only groups its children.
	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform up;

		public Transform parent {
			get { return up; }
			set {
				if(up) up.children.Remove(this);
				up = value;
				if(up) up.children.Add(this);
			}
		}

		public void Translate(Vector3 translation) { position = position + translation; }
	}
}
