/*
 * Holds game-wide settings and session state in static fields so any script can read them without
 * a reference. Awake restores the four persisted settings from PlayerPrefs through LoadData, then
 * Start sets the session values and screen bounds. The four setter properties write each new value
 * straight to PlayerPrefs and save at once. LoadData fills the backing fields directly, so loading
 * never triggers a save.
 */
using UnityEngine;

public class MyGameData : MonoBehaviour
{
	public static bool Initialized;
	public static bool MG1Unlocked;
	public static bool MG2Unlocked;
	public static bool MG3Unlocked;
	public static bool MG4Unlocked;
	public static bool MG5Unlocked;
	public static bool MG6Unlocked;
	public static float BWallScaler;
	public static bool UserSpecialAllowed;
	public static bool isBonusLevel;
	public static int BonusLevelNum;
	public static float OldMineSpeed;
	public static float OldRotSpeed;
	private static bool autoStart;
	
	/// <summary>
	/// Runs before Start, so the persisted settings are in place before Start assigns the session
	/// defaults.
	/// </summary>
	void Awake()
	{
		LoadData();
		Initialized = true;
	}
	
	void Start() 
	{
		MG1Unlocked=false;
		MG2Unlocked=false;
		MG3Unlocked=false;
		MG4Unlocked=false;
		MG5Unlocked=false;
		MG6Unlocked=false;
		BWallScaler=0.2f;
		UserSpecialAllowed=false;
		// Orthographic size is half the visible height in world units, and multiplying by aspect
		// gives half the width: size 5 at aspect 16/9 gives a UnityXMax of about 8.89.
		UnityYMax=Camera.main.orthographicSize;
		UnityXMax=Camera.main.orthographicSize * Camera.main.aspect;
		PixelYMax=Screen.height;
		PixelXMax=Screen.width;
		TriesBeforeAds=5;
		Tries=0;
		Playing=false;
		Paused=false;
		ParallaxSpeed=.005f;
		FadeSpeed=.01f;
		MsgDisplaySpeed=.5f;
		ConErrShownAlready=false;
		isTutorial=false;
		isTimerOn=false;
		
		MyTools.Log("MyGameData Class Initialized!");
	}
	
	/// <summary>
	/// Every assignment, even of the current value, rewrites the key as 1 or 0 and saves
	/// PlayerPrefs.
	/// </summary>
	public static bool AutoStart
	{
		get { return autoStart; }
		set 
		{
			autoStart = value;
			
			if(value)
			{
				PlayerPrefs.SetInt("Auto Start", 1);
			}
			else
			{
				PlayerPrefs.SetInt("Auto Start", 0);
			}
			
			PlayerPrefs.Save();
			MyTools.Log("Auto Start Status Saved!");
		}
	}

	public static bool GameHaveAds
	{
		get { return gameHaveAds; }
		set 
		{
			gameHaveAds = value;
			
			if(value)
			{
				PlayerPrefs.SetInt("Game Have Ads", 1);
			}
			else
			{
				PlayerPrefs.SetInt("Game Have Ads", 0);
			}
			
			PlayerPrefs.Save();
			MyTools.Log("Game Have Ads Saved!");
		}
	}

	private static bool gameHaveAds;
	
	public static float FXVolume
	{
		get { return fxVolume; }
		set 
		{
			fxVolume = value;
			
			PlayerPrefs.SetFloat("FX Volume", value);
			PlayerPrefs.Save();
			MyTools.Log("FX Volume Saved!");
		}
	}
	
	private static float fxVolume;

	
	public static float Sensitivity
	{
		get { return sensitivity; }
		set 
		{
			sensitivity = value;
			
			PlayerPrefs.SetFloat("Sensitivity", value);
			PlayerPrefs.Save();
			MyTools.Log("Input Sensitivity Saved!");
		}
	}
	
	private static float sensitivity;
	
	public static float UnityYMax;
	public static float UnityXMax;
	public static float PixelYMax;
	public static float PixelXMax;
	public static int TriesBeforeAds;
	public static int Tries;
	public static bool Playing;
	public static bool Paused;
	public static float ParallaxSpeed;
	public static float FadeSpeed;
	public static float MsgDisplaySpeed;
	public static bool ConErrShownAlready;
	public static bool isTutorial;
	public static float TimeElapsed;
	public static float TimeStarted;
	public static bool isTimerOn;
	
	public static bool NeedToRestoreIAP;

	/// <summary>
	/// A missing key falls back to a default: auto start off, effects volume 0.8, sensitivity 2.5.
	/// </summary>
	public static void LoadData()
	{
		if (PlayerPrefs.HasKey("Auto Start"))
		{
			if(PlayerPrefs.GetInt("Auto Start")== 1) {autoStart = true;}
			else {autoStart = false;}
		}
		else
		{
			autoStart = false;
		}
		
		
		if (PlayerPrefs.HasKey("FX Volume"))
		{
			fxVolume = PlayerPrefs.GetFloat("FX Volume");
			
		}
		else {fxVolume = .8f;}
		
		if (PlayerPrefs.HasKey("Sensitivity"))
		{
			sensitivity = PlayerPrefs.GetFloat("Sensitivity");
			
		}
		else {sensitivity = 2.5f;}
		
		// With no stored ads flag, ads are assumed on and NeedToRestoreIAP is raised for other
		// code to read.
		if (PlayerPrefs.HasKey("Game Have Ads"))
		{
			if(PlayerPrefs.GetInt("Game Have Ads")== 1) {gameHaveAds = true;}
			else {gameHaveAds = false;}
		}
		else
		{
			NeedToRestoreIAP = true;
			gameHaveAds = true;
		}
	}
}
