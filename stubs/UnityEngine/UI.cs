// Stand-in for the engine's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems):
// texts, images, buttons and sliders as plain components, with no drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class RawImage : Behaviour
	{
		public Texture texture;
	}

	public struct ColorBlock
	{
		public Color pressedColor;
	}

	public class ButtonClickedEvent
	{
		readonly List<Action> listeners = new List<Action>();

		public void AddListener(Action call) { listeners.Add(call); }
		public void Invoke() { foreach (Action call in listeners.ToArray()) { call(); } }
	}

	public class Button : Behaviour
	{
		public ColorBlock colors = new ColorBlock { pressedColor = Color.white };
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class SliderEvent
	{
		readonly List<Action<float>> listeners = new List<Action<float>>();

		public void AddListener(Action<float> call) { listeners.Add(call); }
		public void Invoke(float value) { foreach (Action<float> call in listeners.ToArray()) { call(value); } }
	}

	public class Slider : Behaviour
	{
		float current;
		public SliderEvent onValueChanged = new SliderEvent();

		/// <summary>Setting a new value raises the change handler, as dragging the slider does.</summary>
		public float value
		{
			get { return current; }
			set
			{
				if (current == value) { return; }
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();

		public GameObject currentSelectedGameObject;
	}
}
