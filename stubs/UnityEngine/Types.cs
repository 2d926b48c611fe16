// Stand-in of the Unity engine (not the engine): math, logging and the plain components that the
// game's scripts use. No rendering, physics or sound: a component keeps only the state that a call sets.
using System.Linq;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return System.MathF.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b){
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b){
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	/// <summary>Holds Euler angles only.</summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z){
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public static class Mathf {
		public static float Abs(float f){
			return System.Math.Abs(f);
		}

		public static float Floor(float f){
			return System.MathF.Floor(f);
		}

		public static float Sign(float f){
			return f >= 0 ? 1 : -1;
		}
	}

	public static class Debug {
		public static void Log(object message){
			System.Console.WriteLine(message);
		}
	}

	public class HideInInspector : System.Attribute {}

	public class Sprite : Object {}

	public class Collider : Component {}

	public class BoxCollider : Collider {}

	public class CharacterController : Collider {}

	public class Rigidbody : Component {}

	public class Camera : Behaviour {
		/// <summary>The enabled Camera on an active object tagged "MainCamera".</summary>
		public static Camera main {
			get { return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
	}

	public class Animation : Behaviour {
		public string playing;

		public void CrossFade(string clip, float fadeLength){
			playing = clip;
		}
	}

	public class Animator : Behaviour {
		public string playing;

		public void CrossFade(string state, float transitionDuration){
			playing = state;
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void Play(){
			isPlaying = true;
		}

		public void Pause(){
			isPlaying = false;
		}
	}
}
