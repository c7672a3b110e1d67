// Stand-in for the engine's Application, Debug, Screen and Time: scene loading, reachability (a
// setting the host switches) and game time that only the host's steps move.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName = "";
		internal static string pendingLevel;

		public static void LoadLevel(string name)
		{
			if (!Engine.scenes.ContainsKey(name)) { throw new ArgumentException("No scene named " + name); }
			pendingLevel = name;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Screen
	{
		public static int width = 540;
		public static int height = 960;
	}

	public static class Time
	{
		public const float fixedDeltaTime = 0.02f;
		public static float time;
		public static float realtimeSinceStartup { get { return time; } }
	}
}
