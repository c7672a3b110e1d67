// Small helpers for the scene and prefab builders: what a scene file would hold, made in code.
// Art is a blank placeholder: a sprite has a size and no picture; a clip has a length and no sound.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every helper creates a new object each time it is called; nothing is shared between calls.
/// </summary>
static class Build
{
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		// Passing false keeps the local values, so x and y below are measured from the parent.
		if (parent != null) { go.transform.SetParent(parent, false); }
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static GameObject Sprite(string name, Transform parent, float w, float h, float x = 0, float y = 0)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<SpriteRenderer>().size = new Vector2(w, h);
		return go;
	}

	public static GameObject Ball(string name, Transform parent, float size, float x = 0, float y = 0, bool trigger = false)
	{
		GameObject go = Sprite(name, parent, size, size, x, y);
		CircleCollider2D collider = go.AddComponent<CircleCollider2D>();
		// The radius is half the size, so the circle meets the sprite's edges: a 0.6 ball gets
		// radius 0.3.
		collider.radius = size / 2;
		collider.isTrigger = trigger;
		return go;
	}

	public static AudioSource Sound(GameObject go, string clip = null)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		if (clip != null) { source.clip = Clip(clip); }
		return source;
	}

	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	public static Sprite Art(string name) { return new Sprite { name = name }; }

	public static Text Label(string name, Transform parent, string text = "", float x = 0, float y = 0)
	{
		Text label = Obj(name, parent, x, y).AddComponent<Text>();
		label.text = text;
		return label;
	}

	public static Button Btn(string name, Transform parent, Action onClick, float x = 0, float y = 0)
	{
		Button button = Obj(name, parent, x, y).AddComponent<Button>();
		// Each button carries an Image on its own object, which SettingsScreen reads back with
		// GetComponent.
		button.gameObject.AddComponent<Image>();
		button.onClick.AddListener(onClick);
		return button;
	}

	public static Slider Slide(string name, Transform parent, Action onChange)
	{
		Slider slider = Obj(name, parent).AddComponent<Slider>();
		// The listener drops the new value, and onChange is called with no argument.
		slider.onValueChanged.AddListener(v => onChange());
		return slider;
	}

	/// <summary>A screen-space canvas: its local units are screen pixels.</summary>
	public static GameObject Canvas(string name = "Canvas")
	{
		GameObject canvas = Obj(name);
		// This is world units per screen pixel: with orthographicSize 5 and a screen 1000 pixels
		// high, scale is 0.01. A main camera must exist when this is called.
		float scale = 2 * Camera.main.orthographicSize / Screen.height;
		canvas.transform.localScale = new Vector3(scale, scale, 1);
		return canvas;
	}

	public static CanvasGroup Cover(Transform canvas)
	{
		CanvasGroup cover = Obj("Cover", canvas).AddComponent<CanvasGroup>();
		cover.alpha = 0;
		return cover;
	}

	public static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}
}
