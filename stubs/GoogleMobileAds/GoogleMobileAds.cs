// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): interstitials and banners that
// load only while online and show at once, nothing on screen.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize("Banner");
		public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

		readonly string name;

		AdSize(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class AdRequest
	{
		AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		// Test hook: interstitials shown since the last Reset.
		public static int ShowCount { get; private set; }

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = request != null && Application.internetReachability != NetworkReachability.NotReachable;
			Debug.Log("AdMob: interstitial " + adUnitId + (loaded ? " loaded" : " failed to load"));
			if (loaded) { AdLoaded?.Invoke(this, EventArgs.Empty); }
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
			{
				Debug.Log("AdMob: interstitial " + adUnitId + " not loaded");
				return;
			}
			Debug.Log("AdMob: showing interstitial " + adUnitId);
			loaded = false;
			ShowCount++;
			AdClosed?.Invoke(this, EventArgs.Empty);
		}

		// Test hook: clears the show counter.
		public static void Reset()
		{
			ShowCount = 0;
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdSize size;
		readonly AdPosition position;
		bool loaded;
		bool shown;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.size = size;
			this.position = position;
		}

		// True after both a successful LoadAd and Show, until Hide or Destroy.
		public bool IsShowing { get { return loaded && shown; } }

		public void LoadAd(AdRequest request)
		{
			loaded = request != null && Application.internetReachability != NetworkReachability.NotReachable;
			Debug.Log("AdMob: banner " + adUnitId + " (" + size + ", " + position + ")" + (loaded ? " loaded" : " failed to load"));
		}

		public void Show()
		{
			shown = true;
		}

		public void Hide()
		{
			shown = false;
		}
	}
}
