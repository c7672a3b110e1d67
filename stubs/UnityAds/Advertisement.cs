// Stand-in for Unity Ads (UnityEngine.Advertisements): ads are ready while initialized and online,
// and Show answers at once with the result a test chose (Finished unless set otherwise).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public enum DebugLevel { None, Error, Warning, Info, Debug }

		public static bool isSupported { get { return true; } }
		public static bool isShowing { get; private set; }
		public static bool isInitialized { get; private set; }
		public static bool allowPrecache { get; set; }
		public static DebugLevel debugLevel { get; set; }

		// Test hooks: the result the next shown ad ends with, and how many ads were shown.
		public static ShowResult NextResult { get; set; } = ShowResult.Finished;
		public static int ShowCount { get; private set; }

		public static void Initialize(string appId, bool testMode)
		{
			isInitialized = true;
			Debug.Log("UnityAds: initialized " + appId + (testMode ? " (test mode)" : ""));
		}

		public static bool isReady(string zone)
		{
			return isInitialized && zone != null && Application.internetReachability != NetworkReachability.NotReachable;
		}

		public static void Show(string zone, ShowOptions options)
		{
			ShowResult result = ShowResult.Failed;
			if (isReady(zone))
			{
				isShowing = true;
				ShowCount++;
				Debug.Log("UnityAds: showing an ad in " + zone);
				isShowing = false;
				result = NextResult;
			}
			else
			{
				Debug.Log("UnityAds: no ad ready in " + zone);
			}
			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(result);
			}
		}

		// Test hook: back to not initialized, Finished results and no ads shown.
		public static void Reset()
		{
			isShowing = false;
			isInitialized = false;
			allowPrecache = false;
			debugLevel = DebugLevel.None;
			NextResult = ShowResult.Finished;
			ShowCount = 0;
		}
	}
}
