// A stand-in for the Unity engine: the UI types that the menu and the pause text use; nothing is drawn.
namespace UnityEngine {
	public class Canvas : Behaviour {
	}

	public class CanvasGroup : Behaviour {
		public float alpha = 1;
		public bool interactable = true;
	}

	public class Font : Object {
	}

	public enum TextAnchor { MiddleCenter }
	public enum HorizontalWrapMode { Overflow }
	public enum VerticalWrapMode { Overflow }
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Graphic : Behaviour {
		public Color color;
	}

	public class Text : Graphic {
		public string text;
		public Font font;
		public TextAnchor alignment;
		public HorizontalWrapMode horizontalOverflow;
		public VerticalWrapMode verticalOverflow;
	}

	public class Image : Graphic {
	}

	public class Selectable : Behaviour {
		public Graphic targetGraphic;
	}

	public class Button : Selectable {
		public UnityEvent onClick = new UnityEvent();
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		UnityAction listeners;

		public void AddListener(UnityAction call) {
			listeners += call;
		}

		public void Invoke() {
			listeners?.Invoke();
		}
	}
}

// PauseManager names this namespace.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
	}
}
