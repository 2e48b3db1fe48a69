// Stand-in for Unity's UnityEngine.UI (Graphic, Text, Image, Selectable, Button, InputField, Slider, Toggle) and UnityEngine.Events.UnityEvent: state and click callbacks, nothing drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}

	[Serializable]
	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke(T0 arg) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
	}

	public class Selectable : MonoBehaviour
	{
		Image imageValue;
		public bool interactable { get; set; } = true;
		/// <summary>The Image on the same object unless one was set.</summary>
		public Image image { get { return imageValue ?? GetComponent<Image>(); } set { imageValue = value; } }
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class InputField : Selectable
	{
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		string textValue = "";
		public string text { get { return textValue; } set { textValue = value ?? ""; onValueChanged.Invoke(textValue); } }
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		float valueField;
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1f;
		public float value { get { return valueField; } set { valueField = Mathf.Clamp(value, minValue, maxValue); onValueChanged.Invoke(valueField); } }
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		bool isOnValue;
		public bool isOn { get { return isOnValue; } set { isOnValue = value; onValueChanged.Invoke(value); } }
		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
	}
}
