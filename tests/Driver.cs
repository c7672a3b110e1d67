// Drives the game the way a player does: through the host's scenes and typed commands, on a fresh
// engine, fresh game statics and a prefs file of the test's own.
using System;
using System.IO;
using System.Reflection;
using System.Text;
using GoogleMobileAds.Api;
using GooglePlayGames;
using OnePF;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Driver
{
	static readonly StringBuilder log = new StringBuilder();
	static string prefs;

	/// <summary>What the game and the stand-ins printed since the last start.</summary>
	public static string Log { get { return log.ToString(); } }

	/// <summary>A first start: new prefs file, then the splash.</summary>
	public static void Start()
	{
		prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
		Restart();
	}

	/// <summary>Quits and starts again on the same prefs file, as a new process would.</summary>
	public static void Restart()
	{
		log.Clear();
		Console.SetOut(new StringWriter(log));
		PlayerPrefs.path = prefs;
		Engine.Reset();
		foreach (Type type in typeof(DodgeGame).Assembly.GetTypes())
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!field.IsLiteral && !field.IsInitOnly) { field.SetValue(null, null); }
			}
			if (type.TypeInitializer != null) { type.TypeInitializer.Invoke(null, null); }
		}
		FB.Reset();
		PlayGamesPlatform.Reset();
		OpenIAB.Reset();
		Advertisement.Reset();
		InterstitialAd.Reset();
		UnityEngine.Random.InitState(7);
		Host.Boot();
	}

	/// <summary>Runs typed commands and returns what they print.</summary>
	public static string Do(params string[] commands)
	{
		StringBuilder output = new StringBuilder();
		foreach (string command in commands) { output.Append(Host.Command(command)); }
		Assert.Empty(Engine.Errors);
		return output.ToString();
	}

	/// <summary>From a first start to the main menu: the splash fades in and out.</summary>
	public static void ToMainMenu()
	{
		Start();
		Do("wait 7");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	/// <summary>From the main menu at a saved level, through the start bubble and its ad, to a round.</summary>
	public static void ToDodgeGame(int level)
	{
		ToMainMenu();
		MyPlayerData.MaxLevel = level;
		Do("touch 0 -1.5", "release", "wait 2.5");
		Assert.Equal("DodgeGame", Application.loadedLevelName);
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static string Text(string name) { return Find(name).GetComponent<UnityEngine.UI.Text>().text; }
	public static GameObject Player { get { return Find("Player"); } }

	/// <summary>Drags the player: a finger on it, moved to the point, lifted.</summary>
	public static void MovePlayer(Vector2 to)
	{
		Do(Touch(Player.transform.position), Touch(to), "release");
	}

	/// <summary>Waits for the first mine to head for a spot on the screen, then drags the player there.</summary>
	public static void MeetMine(float ahead)
	{
		for (int i = 0; i < 100; i++)
		{
			DGMineScript mine = UnityEngine.Object.FindObjectsOfType<DGMineScript>()[0];
			Vector2 at = (Vector2)mine.transform.position + mine.rigidbody2D.velocity.normalized * ahead;
			if (Math.Abs(at.x) < 1.8f && Math.Abs(at.y) < 3.8f && mine.rigidbody2D.velocity != Vector2.zero)
			{
				MovePlayer(at + mine.rigidbody2D.velocity * 0.06f);
				return;
			}
			Do("wait 0.05");
		}
	}

	/// <summary>Plays on, dragging the player away whenever a mine comes near.</summary>
	public static void Survive(float seconds)
	{
		for (float t = 0; t < seconds && DodgeGame.Playing; t += 0.1f)
		{
			Do("wait 0.1");
			if (Danger(Player.transform.position) < 1.6f)
			{
				Vector2 best = Vector2.zero;
				for (float x = -1.8f; x <= 1.8f; x += 0.9f)
				{
					for (float y = -3.6f; y <= 3.6f; y += 0.9f)
					{
						if (Danger(new Vector2(x, y)) > Danger(best)) { best = new Vector2(x, y); }
					}
				}
				MovePlayer(best);
			}
		}
	}

	static float Danger(Vector2 at)
	{
		float nearest = float.MaxValue;
		foreach (DGMineScript mine in UnityEngine.Object.FindObjectsOfType<DGMineScript>())
		{
			Vector2 ahead = (Vector2)mine.transform.position + mine.rigidbody2D.velocity * 0.3f;
			nearest = Math.Min(nearest, Math.Min(Vector2.Distance(at, mine.transform.position), Vector2.Distance(at, ahead)));
		}
		return nearest;
	}

	public static string Touch(Vector2 at) { return "touch " + At(at.x) + " " + At(at.y); }
	static string At(float f) { return f.ToString(System.Globalization.CultureInfo.InvariantCulture); }
}
