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
		return output.ToString();
	}

	/// <summary>From a first start to the main menu: the splash fades in and out.</summary>
	public static void ToMainMenu()
	{
		Start();
		Do("wait 7");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static string Touch(Vector2 at) { return "touch " + At(at.x) + " " + At(at.y); }
	static string At(float f) { return f.ToString(System.Globalization.CultureInfo.InvariantCulture); }
}
