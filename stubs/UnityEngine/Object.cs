// Stand-in of the Unity engine (not the engine): objects, components and the transform hierarchy,
// with only the members that the game's scripts and the console host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		// Of a component only: the scripts destroy no object.
		public static void Destroy(Object obj){
			if(obj is Component c){
				// Removal here is immediate; Unity delays the actual destruction until after the
				// current Update loop.
				c.gameObject.components.Remove(c);
			}
		}

		public static T FindObjectOfType<T>(){
			return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") {}

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value){
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			// The stub only constructs and attaches the component; Unity would also run its Awake
			// at once, which never happens here.
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name){
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(IEnumerator routine){
			Engine.StartCoroutine(this, routine);
		}
	}

	/// <summary>
	/// Positions add up along the parents; rotation is the object's own Euler angles, kept in [0,360).
	/// </summary>
	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 euler;
		public Vector3 localPosition;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position {
			// The world position is the plain sum of local offsets and ignores parent rotation and
			// scale, which Unity applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 localEulerAngles {
			get { return euler; }
			set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler(euler.x, euler.y, euler.z); }
			set { localEulerAngles = value.eulerAngles; }
		}

		static float Wrap(float angle){
			return ((angle % 360) + 360) % 360;
		}

		public void Rotate(float x, float y, float z){
			localEulerAngles = euler + new Vector3(x, y, z);
		}

		public void LookAt(Transform target){
			Vector3 d = target.position - position;
			float toDegrees = 180 / System.MathF.PI;
			localEulerAngles = new Vector3(-System.MathF.Atan2(d.y, System.MathF.Sqrt(d.x * d.x + d.z * d.z)) * toDegrees, System.MathF.Atan2(d.x, d.z) * toDegrees, 0);
		}

		// By index, as the engine walks them, so a child moved away during the walk shifts the rest.
		public IEnumerator GetEnumerator(){
			for(int i = 0; i < children.Count; i++){
				yield return children[i];
			}
		}
	}
}
