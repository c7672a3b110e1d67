// The start: registers the scenes and prefabs, loads SplashScreen and turns typed commands into
// input, one command a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	public static void Main()
	{
		Boot();
		string line;
		// ReadLine gives null at the end of input, which ends the program.
		while ((line = Console.ReadLine()) != null)
		{
			string output = Command(line);
			if (output.Length > 0) { Console.Write(output); }
		}
	}

	public static void Boot()
	{
		Scenes.Register();
		Prefabs.Register();
		Engine.LoadScene("SplashScreen");
	}

	/// <summary>Runs one typed command and returns what it prints.</summary>
	public static string Command(string line)
	{
		// Runs of spaces count as one, and a blank line prints nothing.
		string[] word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) { return ""; }
		// This is everything after the first word with inner spaces kept, so names like "Main
		// Menu" reach Click whole.
		string rest = line.Trim().Substring(word[0].Length).Trim();
		switch (word[0])
		{
			case "wait":
				// This needs a number of seconds; without one, word[1] does not exist and this
				// throws.
				Engine.Run(Number(word[1]));
				return "";
			case "click":
				return Click(rest);
			case "touch":
				List<Vector2> points = new List<Vector2>();
				// Numbers are read as x-y pairs, and a lone trailing number is dropped. World
				// points become screen pixels because touches are given in screen space.
				for (int i = 1; i + 1 < word.Length; i += 2)
				{
					points.Add(Camera.main.WorldToScreenPoint(new Vector3(Number(word[i]), Number(word[i + 1]), 0)));
				}
				Input.SetTouches(points.ToArray());
				Engine.Step();
				return "";
			case "release":
				Input.Release();
				Engine.Step();
				return "";
			case "slide":
				// The last space splits the name from the value, so "slide Volume 0.5" sets Volume
				// to 0.5. With no space, the Substring calls throw.
				int cut = rest.LastIndexOf(' ');
				Slider slider = Find<Slider>(rest.Substring(0, cut));
				if (slider == null) { return "no active slider " + rest.Substring(0, cut) + "\n"; }
				slider.value = Number(rest.Substring(cut + 1));
				return "";
			case "network":
				// Any word but "off", or no word at all, turns the network on.
				Application.internetReachability = word.Length > 1 && word[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
				return "";
			case "look":
				return Look();
			default:
				return "commands: wait S, click NAME, touch X Y [X2 Y2], release, slide NAME V, network on|off, look\n";
		}
	}

	/// <summary>
	/// With the invariant culture, "0.5" parses the same whatever the system locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static T Find<T>(string name) where T : Behaviour
	{
		foreach (T found in UnityEngine.Object.FindObjectsOfType<T>())
		{
			// The first enabled match wins; objects that share a name are not told apart.
			if (found.name == name && found.enabled) { return found; }
		}
		return null;
	}

	static string Click(string name)
	{
		Button button = Find<Button>(name);
		if (button == null) { return "no active button " + name + "\n"; }
		// The button is selected before the click, so handlers that read the current selection see
		// it.
		EventSystem.current.currentSelectedGameObject = button.gameObject;
		button.onClick.Invoke();
		return "";
	}

	static string Look()
	{
		StringBuilder text = new StringBuilder("level: " + Application.loadedLevelName + "\n");
		foreach (Text label in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (label.enabled) { text.Append(label.name + ": " + label.text.Replace("\n", " ") + "\n"); }
		}
		List<string> buttons = new List<string>();
		foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
		{
			if (button.enabled) { buttons.Add(button.name); }
		}
		text.Append("buttons: " + string.Join(", ", buttons) + "\n");
		text.Append("gems: " + MyPlayerData.Gems + "  level: " + MyPlayerData.MaxLevel + "  best: " + MyPlayerData.BestScore + "\n");
		// What the screen shows of a fired power-up: the shield, a faded player, slowed or still mines.
		text.Append("power-ups on:" + (MyPlayerData.HaveShield ? " Shield" : "") + (MyPlayerData.HaveInvisibility ? " Invisible" : "")
			+ (MyPlayerData.HaveSlow ? " Slow" : "") + (MyPlayerData.HaveFreeze ? " Freeze" : "") + "\n");
		return text.ToString();
	}
}
