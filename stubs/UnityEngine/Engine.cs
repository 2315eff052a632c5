// Stand-in for the Unity engine (UnityEngine): the runtime services that the game's scripts call,
// and Engine, the host's side of them: the scene's objects, frames, coroutines and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public const float frameTime = 1f / 32;
		public static readonly List<GameObject> objects = new List<GameObject>();
		// The scenes by index, and the host's builder that fills a scene by name.
		public static string[] levels;
		public static Action<string> build;
		public static bool quit;
		internal static string next;
		static float now;
		static readonly Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();

		public static void Load(string level) {
			objects.Clear();
			routines.Clear();
			next = null;
			Application.loadedLevel = Array.IndexOf(levels, level);
			build(level);
		}

		// One frame: Start on new scripts, Update on all scripts active when it began, then the
		// coroutines whose wait is over, then a scene load asked for during the frame.
		public static void Frame() {
			Time.deltaTime = frameTime * Time.timeScale;
			now += Time.deltaTime;
			List<MonoBehaviour> scripts = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach(MonoBehaviour s in scripts){
				if(Runs(s) && !s.started){
					s.started = true;
					Message(s, "Start");
				}
			}
			foreach(MonoBehaviour s in scripts){
				if(Runs(s)) Message(s, "Update");
			}
			foreach(KeyValuePair<IEnumerator, float> r in routines.ToList()){
				if(now >= r.Value) Run(r.Key);
			}
			if(next != null) Load(next);
		}

		// Takes an object and its children out of the scene, so that Find no longer sees them.
		public static void Unlist(GameObject g, bool destroy) {
			objects.Remove(g);
			g.destroyed |= destroy;
			foreach(Transform child in g.transform.children) Unlist(child.gameObject, destroy);
		}

		static bool Runs(MonoBehaviour s) {
			return s && s.gameObject && s.enabled && s.gameObject.activeInHierarchy;
		}

		static void Message(MonoBehaviour s, string name) {
			MethodInfo m = Method(s, name);
			if(m != null) Call(m, s, null);
		}

		internal static MethodInfo Method(object target, string name) {
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		internal static object Call(MethodInfo m, object target, object[] args) {
			return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Runs a coroutine to its next yield; a WaitForSeconds counts scaled time.
		internal static void Run(IEnumerator routine) {
			if(!routine.MoveNext()){
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines[routine] = now + (wait == null ? 0 : wait.seconds);
		}
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Random {
		static readonly System.Random source = new System.Random();
		public static int Range(int min, int max) { return source.Next(min, max); }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum TouchPhase { Began, Ended }

	public enum KeyCode { UpArrow, Escape }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	// The host sets the touches and the key pressed in each frame.
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static KeyCode? pressed;
		public static int touchCount { get { return touches.Length; } }
		public static bool GetKeyDown(KeyCode key) { return pressed == key; }
	}

	public static class Screen {
		public static int height = 480;
		public static int sleepTimeout;
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	// Resources are not here: each load gives a blank placeholder object named after its path.
	public static class Resources {
		public static Object Load(string path) {
			GameObject placeholder = new GameObject(path);
			Engine.Unlist(placeholder, false);
			return placeholder;
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return Engine.levels[loadedLevel]; } }
		public static void LoadLevel(string name) { Engine.next = name; }
		public static void Quit() { Engine.quit = true; }
	}
}
