// Stand-in for Unity's UI: Text, Image, Button (onClick, interactable), Canvas and CanvasScaler,
// with plain state and no drawing. The host reads what they show.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();
}

namespace UnityEngine {
	public class Canvas : Behaviour { }
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Graphic : Behaviour {
		public Color color = new Color(1f, 1f, 1f);
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Text : Graphic {
		public string text = string.Empty;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public class ButtonClickedEvent {
			readonly List<UnityAction> listeners = new List<UnityAction>();
			public void AddListener(UnityAction call) => listeners.Add(call);
			public void Invoke() {
				foreach (UnityAction call in listeners.ToArray()) call();
			}
		}

		public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();
		public bool interactable = true;
		public Image image => GetComponent<Image>();
		public bool IsActive() => isActiveAndEnabled;
		public void Select() { }

		internal override Component CloneFor(GameObject owner) {
			Button b = (Button)base.CloneFor(owner);
			b.onClick = new ButtonClickedEvent();
			return b;
		}
	}

	public class CanvasScaler : Behaviour {
		public Vector2 referenceResolution = new Vector2(1920f, 1080f);
	}
}
