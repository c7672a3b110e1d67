using UnityEngine;
using System;
using GoogleMobileAds.Api;

/// <summary>
/// Wrapper around the AdMob banner and full-screen ad. A closed full ad is reported through the
/// static OnFullAdClosed event, so subscribers must unsubscribe when they are destroyed.
/// </summary>
public class MyAdMob : MonoBehaviour
{
    public bool isInitialized;

    public InterstitialAd FullAd;
    public BannerView BannerAd;

    private string FullAdUnitId;
    private string BannerUnitId;

    public delegate void FullAdClosed();
    public static event FullAdClosed OnFullAdClosed;

    // Use this for initialization
    void Start()
    {
        isInitialized = false;

        FullAdUnitId = "YOUR_ADMOB_FULL_AD_UNIT_ID";
        BannerUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";

        // The ads are made at start so that the full ad exists before MyTools.ShowRandomFullAd asks for it.
        Init();

        MyTools.Log("MyAdMob Class Initialized!");
    }

    /// <summary>
    /// Creates the ads once, then loads them; isInitialized is set only when the full ad has
    /// loaded, so a call made offline can be repeated once the network is back.
    /// </summary>
    public void Init()
    {
        if (FullAd == null)
        {
            BannerAd = new BannerView(BannerUnitId, AdSize.Banner, AdPosition.Top);
            FullAd = new InterstitialAd(FullAdUnitId);
            FullAd.AdLoaded += HandleFullAdLoaded;
            FullAd.AdClosed += HandleFullAdClosed;
        }

        BannerAd.LoadAd(new AdRequest.Builder().Build());
        if (MyGameData.GameHaveAds)
        { BannerAd.Show(); }

        FullAd.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowFullAd()
    {
        if (FullAd.IsLoaded())
        { FullAd.Show(); }
        else
        { MyTools.Log("AdMob full ad is not loaded yet!"); }
    }

    void HandleFullAdLoaded(object sender, EventArgs args)
    {
        isInitialized = true;
        MyTools.Log("AdMob full ad loaded!");
    }

    void HandleFullAdClosed(object sender, EventArgs args)
    {
        if (OnFullAdClosed != null)
        { OnFullAdClosed(); }

        // The next full ad is loaded as soon as this one closes.
        FullAd.LoadAd(new AdRequest.Builder().Build());
    }
}
