// Stand-in of the Unity engine (not the engine): the frame loop, coroutines, time, input, screen,
// scene loading and player prefs. The host starts a fresh scene with Engine.Reset and runs frames with Engine.Frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait;
		}

		/// <summary>An empty scene, no prefs, no input, timeScale 1.</summary>
		public static void Reset(){
			Unload();
			PlayerPrefs.DeleteAll();
			Input.Clear();
			Time.timeScale = 1;
			Application.loadedLevel = -1;
		}

		internal static void Unload(){
			objects = new List<GameObject>();
			routines.Clear();
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps){
			Routine routine = new Routine { owner = owner, steps = steps };
			if(Step(routine)){
				routines.Add(routine);
			}
		}

		static bool Step(Routine routine){
			if(!routine.steps.MoveNext()){
				return false;
			}
			routine.wait = (routine.steps.Current as WaitForSeconds)?.seconds ?? 0;
			return true;
		}

		/// <summary>
		/// One frame of the given length: Start once, then Update and LateUpdate on enabled behaviours of
		/// active objects, then the coroutines that were waiting before the frame began.
		/// </summary>
		public static void Frame(float seconds){
			List<GameObject> scene = objects;
			List<Routine> waiting = routines.ToList();
			Time.deltaTime = seconds * Time.timeScale;
			foreach(string method in new[] { "Start", "Update", "LateUpdate" }){
				foreach(MonoBehaviour behaviour in scene.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList())){
					if(scene != objects){
						return;
					}
					if(!behaviour.enabled || !behaviour.gameObject.activeInHierarchy || !behaviour.gameObject.components.Contains(behaviour) || behaviour.started != (method != "Start")){
						continue;
					}
					behaviour.started = true;
					behaviour.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, System.Type.EmptyTypes)?.Invoke(behaviour, null);
				}
			}
			foreach(Routine routine in waiting){
				if(scene != objects){
					break;
				}
				if(!routine.owner.gameObject.activeInHierarchy || ((routine.wait -= Time.deltaTime) <= 0 && !Step(routine))){
					routines.Remove(routine);
				}
			}
			Input.Clear();
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>What the host gives for the next frame only.</summary>
	public static class Input {
		public static List<KeyCode> keysDown = new List<KeyCode>();
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static bool GetKeyDown(KeyCode key){
			return keysDown.Contains(key);
		}

		internal static void Clear(){
			keysDown.Clear();
			touches = new Touch[0];
		}
	}

	public static class Screen {
		public static int width;
		public static int height;
	}

	public static class Application {
		/// <summary>The scene last asked for; -1 while the one the host laid out is loaded.</summary>
		public static int loadedLevel = -1;

		public static void LoadLevel(int index){
			loadedLevel = index;
			Engine.Unload();
		}
	}

	/// <summary>Kept in memory only.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key){
			return values.TryGetValue(key, out object value) && value is int number ? number : 0;
		}

		public static float GetFloat(string key){
			return values.TryGetValue(key, out object value) && value is float number ? number : 0;
		}

		public static void SetInt(string key, int value){
			values[key] = value;
		}

		public static void SetFloat(string key, float value){
			values[key] = value;
		}

		public static void Save(){
		}

		public static void DeleteAll(){
			values.Clear();
		}
	}
}
