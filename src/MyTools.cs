/*
 * Static helpers used across the game: gated debug logging, conversion between screen pixels and
 * world units for the main orthographic camera, alpha changes on a renderer's material, 2D click
 * picking, array clearing and a random choice between two full-screen ad sources. Awake only sets
 * Initialized. Start turns logging on and sets the decoration text, so Log prints nothing before
 * this component's Start because debugEnabled starts false.
 */
using UnityEngine;

using static DORVANEX;

public class MyTools : MonoBehaviour
{
    public static bool Initialized;

    private static string ExtraChars;
    /// <summary>
    /// Records which source the last successful ShowRandomFullAd call used: true for the path
    /// through iMyUnityAd, false for the path through iMyAdMob.
    /// </summary>
    public static bool isUnityPicked;
    private static bool debugEnabled;

    void Awake()
    {
        Initialized = true;
    }

    // Use this for initialization
    void Start()
    {
        // Assigning through the property also prints the enabled notice with Debug.Log directly,
        // outside the Log gate.
        DebugEnabled = true;

        ExtraChars = " *************** ";

        Log("MyTools Class Initialized!");
    }

    public static bool DebugEnabled
    {
        get { return debugEnabled; }
        set
        {
            debugEnabled = value;
            if (debugEnabled) { Debug.Log("Debug Logging is enabled!"); }
            else { Debug.Log("Debug Logging is disabled!"); }
        }
    }

    /// <summary>
    /// Prints only when logging is on, and wraps the message in ExtraChars on both sides.
    /// </summary>
    public static void Log(string msg)
    {
        if (debugEnabled)
        {
            Debug.Log(ExtraChars + msg + ExtraChars);
        }
    }

    public static float PixelsToUnity2D(float Pix)
    {
        // An orthographic size is half the view height in world units, so pixels per unit is
        // screen height / (2 × size). For example, 1080 px and size 5 give 108, and 50 px becomes
        // about 0.46 units.
        float pixelsPerUnit = Screen.height / 2f / Camera.main.orthographicSize;

        // Converting a 50px x 50px size sprite into a Unity unit
        return Pix / pixelsPerUnit;
    }

    public static int UnityToPixels2D(float Unit)
    {
        float pixelsPerUnit = Screen.height / 2f / Camera.main.orthographicSize;

        // The cast truncates toward zero: 0.46 units at 108 px per unit gives 49.68, which becomes
        // 49.
        return (int)(Unit * pixelsPerUnit);
    }

    /* Adjust transparency value */

    public static void AdjustAlpha(GameObject obj, float HowMuch)
    {
        // Only the alpha is replaced, with the material's current red, green and blue kept; an
        // object without a Renderer is logged and left unchanged.
        Renderer renderer = obj.GetComponent<Renderer>();

        if (renderer != null)
        {
            renderer.material.color = new Color(
            renderer.material.color.r,
            renderer.material.color.g,
            renderer.material.color.b,
            HowMuch);
        }
        else
        {
            MyTools.Log("Object doesn't have renderer present! Cannot make object transparent.");
        }
    }

    /* Transparency related tools */

    public static void MakeTransparent(GameObject obj)
    {
        Renderer renderer = obj.GetComponent<Renderer>();

        if (renderer != null)
        {
            renderer.material.color = new Color(
            renderer.material.color.r,
            renderer.material.color.g,
            renderer.material.color.b,
            0f);
        }
        else
        {
            MyTools.Log("Object doesn't have renderer present! Cannot make object transparent.");
        }
    }

    public static void MakeOpaque(GameObject obj)
    {
        Renderer renderer = obj.GetComponent<Renderer>();

        if (renderer != null)
        {
            renderer.material.color = new Color(
            renderer.material.color.r,
            renderer.material.color.g,
            renderer.material.color.b,
            1f);
        }
        else
        {
            MyTools.Log("Object doesn't have renderer present! Cannot make object opaque.");
        }
    }

    public static GameObject WhatIsClicked(Vector3 clickLoc)
    {
        // A zero direction makes the cast test only the point itself, so clickLoc must already be
        // in world coordinates.
        RaycastHit2D hit = Physics2D.Raycast(clickLoc, Vector2.zero);

        if (hit.collider != null)
        {
            MyTools.Log("Selected GameObject : " + hit.transform.name);
            return hit.transform.gameObject;
        }

        return null;
    }

	/// <summary>
	/// Sets every element to its default value (null, 0 or false) and keeps the length.
	/// </summary>
	public static void ClearArray(System.Array arr)
	{				
		System.Array.Clear(arr,0,arr.Length);
	}
	

    /// <summary>
    /// A Random.value draw of 0.5 or less tries iMyAdMob first; above that it tries iMyUnityAd
    /// first. If the first source cannot show, the other is tried, and false comes back only when
    /// neither can. For example, a draw of 0.3 with no full ad loaded but a ready video shows the
    /// video, sets isUnityPicked to true and returns true.
    /// </summary>
    public static bool ShowRandomFullAd()
    {
        float rand = Random.value;

        if (rand <= 0.5f)
        {
            if (iMyAdMob.FullAd.IsLoaded())
            {
                iMyAdMob.ShowFullAd();
                isUnityPicked = false;
                return true;
            }
            else
            {
                // This source is used only when it is both initialized and has its default zone
                // ready.
                if (iMyUnityAd.isAdInitialized() && iMyUnityAd.isRegVideoReady())
                {
                    iMyUnityAd.ShowRegVideo();
                    isUnityPicked = true;
                    return true;
                }

                return false;
            }
        }
        else
        {
            if (iMyUnityAd.isAdInitialized() && iMyUnityAd.isRegVideoReady())
            {
                iMyUnityAd.ShowRegVideo();
                isUnityPicked = true;
                return true;
            }
            else
            {
                if (iMyAdMob.FullAd.IsLoaded())
                {
                    iMyAdMob.ShowFullAd();
                    isUnityPicked = false;
                    return true;
                }

                return false;
            }
        }
    }
}
