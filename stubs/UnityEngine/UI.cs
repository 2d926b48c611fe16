// Stand-in of the Unity engine's UI (not the engine): text and image keep what is set on them.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}
