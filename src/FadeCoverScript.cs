using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Full-screen CanvasGroup cover that fades to opaque on each level load, then raises OnFullFade
/// once.
/// </summary>
public class FadeCoverScript : MonoBehaviour
{
    public delegate void FullFade();
    public static event FullFade OnFullFade;

    public static float FadeSpeed;
    public static bool Fading;

    private CanvasGroup Cover;

    void OnDestroy()
    {
        MyEventManager.OnLoadNewLevel -= HandleOnLoadNewLevel;
    }

    void Awake()
    {
        MyEventManager.OnLoadNewLevel += HandleOnLoadNewLevel;
    }

    void HandleOnLoadNewLevel()
    {
        // Alpha restarts at 0, so every load fades in fully, even when a previous fade was
        // interrupted.
        Cover.alpha = 0;
        Fading = true;
    }

    // Use this for initialization
    void Start()
    {
        Fading = false;

        FadeSpeed = MyGameData.FadeSpeed;
        Cover = this.GetComponent<CanvasGroup>();

        /* Initialize Cover to be FULLY Transparent */

        Cover.alpha = 0.0f;

        /* This FadeCover should be last in Hierarchy so, we use SetAsLastSibling below */

        this.transform.SetAsLastSibling();
    }



    // Update is called once per frame
    void Update()
    {
        /*
         * User .GetSiblingIndex() to obtain position of Cover as it should always be the highest
         * 
         */

        if (this.transform.GetSiblingIndex() != (this.transform.parent.childCount - 1))
        { this.transform.SetAsLastSibling(); }
    }

    /// <summary>
    /// The step runs per physics tick, so fade time depends on the fixed timestep. For example, a
    /// speed of 0.05 reaches alpha 1 after about 20 ticks.
    /// </summary>
    void FixedUpdate()
    {
        /* Announce that Cover is FADING */

        if (Fading)
        {
            // CanvasGroup clamps alpha to 1, so the >= test ends the fade, and OnFullFade fires
            // once per fade.
            if (Cover.alpha >= 1)
            {
                Fading = false;
                if (OnFullFade != null)
                {
                    OnFullFade();
                }
            }
            else { Cover.alpha += FadeSpeed; }
        }
    }

    public static void Reset()
    {

    }
}
