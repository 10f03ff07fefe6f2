// Stand-in for Unity's UI components (UnityEngine.UI): the fields the game's scripts read and set.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Image : Behaviour {
	}

	public class Toggle : Behaviour {
		public bool isOn;
	}
}
