// Stand-in for the engine's built-in components and services: renderers, sound, animation,
// particles, canvas groups, the camera, touch input and PlayerPrefs. Art and sound are blank
// placeholders: a renderer has only a size, a clip only a length.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class Material
	{
		public Color color = Color.white;
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Sprite : Object { }

	public class Renderer : Component
	{
		/// <summary>The art's size in world units before the object's scale.</summary>
		public Vector2 size = Vector2.one;
		public Material material = new Material();

		/// <summary>Empty, as in the engine, while the object is inactive.</summary>
		public Bounds bounds
		{
			get
			{
				if (!gameObject.activeInHierarchy) { return new Bounds(Vector3.zero, Vector3.zero); }
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
		public float length = 0.5f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		bool playingLoop;
		float playingUntil;

		public bool isPlaying { get { return playingLoop || Time.time < playingUntil; } }

		public void Play()
		{
			playingLoop = loop;
			playingUntil = Time.time + (clip == null ? 0 : clip.length);
		}

		public void Stop()
		{
			playingLoop = false;
			playingUntil = 0;
		}

		public void PlayOneShot(AudioClip oneShot, float volumeScale)
		{
			if (oneShot != null) { playingUntil = Math.Max(playingUntil, Time.time + oneShot.length); }
		}
	}

	public class Animation : Behaviour
	{
		public void Play() { }
		public void Stop() { }
	}

	public class Animator : Behaviour { }

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;

		public void Play() { }
	}

	public class CanvasGroup : Component
	{
		float value = 1;

		public float alpha
		{
			get { return value; }
			set { this.value = Mathf.Clamp(value, 0, 1); }
		}
	}

	/// <summary>The one orthographic camera, at the origin, seeing a portrait phone screen.</summary>
	public class Camera
	{
		public static Camera main = new Camera();

		public float orthographicSize = 5;
		public Color backgroundColor = Color.black;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		float PixelsPerUnit { get { return Screen.height / 2f / orthographicSize; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit, (p.y - Screen.height / 2f) / PixelsPerUnit, 0);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			return new Vector3(p.x * PixelsPerUnit + Screen.width / 2f, p.y * PixelsPerUnit + Screen.height / 2f, 0);
		}
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
	}

	/// <summary>Touches are set by the host; they stay down until released.</summary>
	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static bool began;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && began; }

		/// <summary>Puts fingers down, or moves those already down, at screen points.</summary>
		public static void SetTouches(params Vector2[] screenPoints)
		{
			began |= touches.Count == 0 && screenPoints.Length > 0;
			touches.Clear();
			for (int i = 0; i < screenPoints.Length; i++) { touches.Add(new Touch { fingerId = i, position = screenPoints[i] }); }
		}

		public static void Release() { touches.Clear(); }

		internal static void EndFrame() { began = false; }
	}

	/// <summary>Key-value prefs kept in a file, so progress survives a restart. The file is a setting.</summary>
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "game.prefs";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null) { Reload(); }
				return values;
			}
		}

		internal static void Reload()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(path)) { return; }
			foreach (string line in File.ReadAllLines(path))
			{
				string[] part = line.Split('\t');
				if (part.Length != 3) { continue; }
				string key = Uri.UnescapeDataString(part[1]);
				switch (part[0])
				{
					case "i": values[key] = int.Parse(part[2], CultureInfo.InvariantCulture); break;
					case "f": values[key] = float.Parse(part[2], CultureInfo.InvariantCulture); break;
					default: values[key] = Uri.UnescapeDataString(part[2]); break;
				}
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : (kv.Value is float ? "f" : "s");
				string text = kv.Value is string s ? Uri.EscapeDataString(s) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(type + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + text);
			}
			File.WriteAllLines(path, lines);
		}
	}
}
