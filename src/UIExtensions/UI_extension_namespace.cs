using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace UIExtensions {
	//creates a button with a label on the given canvas and returns the label's Text component.
	public static class ButtonExtensions {
		public static Text createButton(GameObject button, Canvas canvas, Font font) {
			button.layer = canvas.gameObject.layer;
			// The button takes the canvas layer so the same camera culling applies.
			button.transform.SetParent(canvas.transform);
			Button b = button.AddComponent<Button>();
			Image i = button.AddComponent<Image>();
			b.targetGraphic = i;
			GameObject label = new GameObject("Text");
			Text t = label.AddComponent<Text>();
			// The label is parented to the button, so it moves and hides with it.
			label.transform.SetParent(button.transform);
			t.alignment = TextAnchor.MiddleCenter;
			t.font = font;
			t.color = Color.black;
			return t;
		}
	}

	//used to position objects. takes vector2 for specific position.
	public static class RectExtensions {
		public static void SetLT(RectTransform t, Vector2 pos) {
			// localPosition places the pivot, so the pivot offset turns pos into the top-left
			// corner: a pivot of 0.5 and a width of 160 give x = pos.x + 80.
			t.localPosition = new Vector3 (pos.x + (t.pivot.x * t.rect.width),  pos.y - ((1.0f - t.pivot.y) * t.rect.height),  t.localPosition.z);
		}
	}
}
