using UnityEngine;

#if ((UNITY_IPHONE && !UNITY_EDITOR) || UNITY_IOS)
using UnityEngine.iOS;
using UnityEngine.Advertisements;
#endif

public class MyiAd : MonoBehaviour
{
    public static bool Initialized;
    public static bool AutoStart;

    public bool isInitialized;
}
