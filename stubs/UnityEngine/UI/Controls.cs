// Stand-in for Unity's uGUI controls (UnityEngine.UI Selectable, Button, Slider, ScrollRect): plain state; the host's `click PATH` calls Button.onClick.Invoke().
using UnityEngine.Events;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;

		// Keyboard/controller focus; nothing here navigates or reads the selection, so there is nothing to do.
		public virtual void Select() { }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public float value;
	}

	public class ScrollRect : MonoBehaviour { }
}
