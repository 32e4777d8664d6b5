// Stand-in for Unity's UI components in UnityEngine.UI (Graphic, MaskableGraphic, Text, Image,
// RawImage, Selectable, Button, Toggle, Dropdown, InputField, ScrollRect, CanvasScaler): components
// that hold the values the game reads and writes. Nothing is drawn. Toggle.isOn and Dropdown.value
// call their onValueChanged listeners when the value changes, as Unity does. A copy made by
// Instantiate gets events of its own with no listeners (Unity copies only the listeners wired in
// the scene, and there are none here), and a Dropdown copy gets its own list of options.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		string content = "";

		/// <summary>The shown text; null is kept as "", as Unity does.</summary>
		public string text { get { return content; } set { content = value ?? ""; } }
		public Font font;
		public int fontSize = 14;
	}

	public class Image : MaskableGraphic
	{
		float fill = 1f;

		public Sprite sprite;
		/// <summary>How much of a filled image shows, kept between 0 and 1.</summary>
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class RawImage : MaskableGraphic
	{
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;

		/// <summary>The target graphic as an Image. With none set, it is the object's own Graphic,
		/// as the editor sets it when the component is added.</summary>
		public Image image
		{
			get
			{
				if (targetGraphic == null && gameObject != null) targetGraphic = GetComponent<Graphic>();
				return targetGraphic as Image;
			}
			set { targetGraphic = value; }
		}
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		/// <summary>The click listeners; onClick.Invoke() presses the button.</summary>
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		internal override Object ShallowCopy()
		{
			Button copy = (Button)base.ShallowCopy();
			copy.onClick = new ButtonClickedEvent();
			return copy;
		}
	}

	public class Toggle : Selectable
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		bool on = true;
		public ToggleEvent onValueChanged = new ToggleEvent();

		/// <summary>Setting a different value calls the onValueChanged listeners with it.</summary>
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				onValueChanged.Invoke(on);
			}
		}

		internal override Object ShallowCopy()
		{
			Toggle copy = (Toggle)base.ShallowCopy();
			copy.onValueChanged = new ToggleEvent();
			return copy;
		}
	}

	public class Dropdown : Selectable
	{
		[Serializable]
		public class DropdownEvent : UnityEvent<int> { }

		[Serializable]
		public class OptionData
		{
			public string text;
			public Sprite image;
			public OptionData(string text) { this.text = text; }
			public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
		}

		int selected;
		public List<OptionData> options = new List<OptionData>();
		public DropdownEvent onValueChanged = new DropdownEvent();

		/// <summary>The chosen option's index. As in Unity, setting it does nothing while there are no
		/// options or when it is unchanged; otherwise it is clamped to the options and the
		/// onValueChanged listeners are called with it.</summary>
		public int value
		{
			get { return selected; }
			set
			{
				if (value == selected || options.Count == 0) return;
				selected = Mathf.Clamp(value, 0, options.Count - 1);
				onValueChanged.Invoke(selected);
			}
		}

		/// <summary>Closes the list of options; nothing opens it here.</summary>
		public void Hide() { }

		internal override Object ShallowCopy()
		{
			Dropdown copy = (Dropdown)base.ShallowCopy();
			copy.onValueChanged = new DropdownEvent();
			copy.options = options.ConvertAll(o => new OptionData(o.text, o.image));
			return copy;
		}
	}

	public class InputField : Selectable
	{
		string content = "";

		/// <summary>The typed text; null is kept as "", as Unity does.</summary>
		public string text { get { return content; } set { content = value ?? ""; } }
	}

	public class ScrollRect : UIBehaviour
	{
		public enum MovementType { Elastic, Clamped }

		public RectTransform content;
		public MovementType movementType = MovementType.Elastic;
	}

	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize }

		public ScaleMode uiScaleMode = ScaleMode.ConstantPixelSize;
		public float scaleFactor = 1f;
	}
}
