/*
 * Wraps Unity Ads. Awake sets AutoStart, so Start initializes the SDK in non-test mode unless the
 * flag is cleared first. Other code checks readiness and then shows either a default-zone video or
 * a rewarded video. Results come back through static events: OnMyUnityAdInit right after
 * Initialize is called, OnVideoFinished for every default-video result and for rewarded videos
 * that do not finish, and OnRewardVideoFinished only when a rewarded video finishes.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MyUnityAd : MonoBehaviour
{
    /// <summary>
    /// This static flag only marks that Awake ran; the instance flag isInitialized is set only when
    /// Init starts the SDK.
    /// </summary>
    public static bool Initialized;
    public static bool AutoStart;

    public bool isInitialized;

    private string Gameid;
    private string DefaultZone;
    private string RewardZone;

    public delegate void MyUnityAdInitialized();
    public static event MyUnityAdInitialized OnMyUnityAdInit;

    public delegate void RewardVideoFinished();
    public static event RewardVideoFinished OnRewardVideoFinished;

    public delegate void VideoFinished();
    public static event VideoFinished OnVideoFinished;

    void Awake()
    {
        // Awake runs before Start, so Start calls Init(false) unless another script clears
        // AutoStart in between.
        AutoStart = true;
        Initialized = true;
    }

    // Use this for initialization
    void Start()
    {
        isInitialized = false;

        // These strings are the placement ids passed to Advertisement.isReady and
        // Advertisement.Show.
        DefaultZone = "defaultVideoAndPictureZone";
        RewardZone = "rewardedVideoZone";

        if (AutoStart) { Init(false); }

        MyTools.Log("MyUnityAd Class Initialized!");
    }

    public bool isAvailable()
    {
        if (Advertisement.isSupported)
        { return true; }
        else
        { return false; }
    }

    public bool isShowing()
    {
        if (Advertisement.isShowing)
        { return true; }
        else
        { return false; }
    }

    /// <summary>
    /// This reads the SDK's own state, which can differ from isInitialized; that field becomes true
    /// as soon as Initialize is called.
    /// </summary>
    public bool isAdInitialized()
    {
        if (Advertisement.isInitialized)
        { return true; }
        else
        { return false; }
    }

    public void Init(bool TestAd)
    {
        // Init does nothing when the SDK is already initialized, so later calls neither
        // reinitialize nor raise OnMyUnityAdInit again; on an unsupported platform it only logs.
        if (Advertisement.isInitialized == false)
        {
            if (Advertisement.isSupported)
            {
                Advertisement.allowPrecache = true;

                Gameid = "YOUR_UNITY_ADS_GAME_ID";

                // In the non-test branch SDK debug output is also switched off before
                // initializing.
                if (TestAd)
                {
                    Advertisement.Initialize(Gameid, TestAd);
                }
                else
                {
                    Advertisement.debugLevel = Advertisement.DebugLevel.None;
                    Advertisement.Initialize(Gameid, false);
                }

                // The flag and the event follow Initialize directly; nothing here waits for an ad
                // to load, so readiness still has to be checked through the isReady methods.
                isInitialized = true;

                if (OnMyUnityAdInit != null)
                { OnMyUnityAdInit(); }
            }
            else
            {
                MyTools.Log("Doesn't support Advertisements!");
            }
        }
    }

    public void ShowRegVideo()
    {
        // The callback ignores the result, so finished, skipped and failed default videos all
        // raise OnVideoFinished.
        ShowOptions options = new ShowOptions()
        {
            pause = true,
            resultCallback = result =>
            {
                if (OnVideoFinished != null)
                { OnVideoFinished(); }
            }
        };

        Advertisement.Show(DefaultZone, options);
    }

    public bool isRegVideoReady()
    {
        if (Advertisement.isReady(DefaultZone))
        {
            return true;
        }
        else { return false; }
    }

    public void ShowRewardVideo()
    {
        ShowOptions options = new ShowOptions()
        {
            pause = true,
            resultCallback = result =>
            {
                // Only ShowResult.Finished raises the reward event; skipped, failed and any other
                // result raise OnVideoFinished instead, so a reward should be granted only from
                // OnRewardVideoFinished.
                switch (result)
                {
                    case ShowResult.Finished:
                        {
                            if (OnRewardVideoFinished != null)
                            { OnRewardVideoFinished(); }

                            break;
                        }

                    case ShowResult.Skipped:
                    case ShowResult.Failed:
                        {
                            if (OnVideoFinished != null)
                            { OnVideoFinished(); }

                            break;
                        }

                    default:
                        {
                            if (OnVideoFinished != null)
                            { OnVideoFinished(); }

                            break;
                        }
                }
            }
        };

        Advertisement.Show(RewardZone, options);
    }

    public bool isRewardVideoReady()
    {
        if (Advertisement.isReady(RewardZone))
        {
            return true;
        }
        else { return false; }
    }
}
