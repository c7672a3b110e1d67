/*
 * Runs the main menu scene: bubbles drift in the background and can be popped, two titles slide
 * back and forth, and buttons lead to mini games, the dodge game, the leaderboard, Facebook and
 * settings. Awake subscribes to network, Facebook and ad events, and OnDestroy removes the same
 * handlers. Choosing a game sets GameNumber and GameChosen; FixedUpdate then fades Cover in and
 * either loads the scene or shows a full-screen ad, whose close handler performs the load. Network
 * loss hides the online buttons and starts a retry chain of TestNetworkConnection calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScript : MonoBehaviour {
/// <summary>
/// CreateBubble stops spawning once counter reaches this, so at most 75 bubbles exist; popped ones
/// are recycled rather than destroyed.
/// </summary>
const int NumBubble = 75;

public GameObject Title1;
public GameObject Title2;
public CanvasGroup Cover;
private float XMax;
private float WMax;
private float YMax;

public GameObject WallRight;
public GameObject WallLeft;

public GameObject Bubbles;

/// <summary>
/// SettingScreen and MessageScreen are static so other scripts can reach them, as SettingsScript
/// does with GameScript.MessageScreen.
/// </summary>
public static GameObject SettingScreen;
public GameObject GameUI;
public static GameObject MessageScreen;

public GameObject LeaderBoardText;
public GameObject FBShareButton;
public GameObject FBLikeButton;
public RawImage ProfilePic;

public AudioClip PopSound;
public AudioClip ButtonClick;
public AudioClip BubbleSelect;

private GameObject Selected;

/// <summary>
/// Title1 moves by TitleSpeed each physics step and Title2 by its negative, so the titles always
/// move in opposite directions.
/// </summary>
private float TitleSpeed = 0.01f;
/// <summary>
/// DirSwitch stops the speed from flipping again on every frame while Title1 is still beyond XMax;
/// ChangeDir restores it one second later.
/// </summary>
private bool DirSwitch = true;

/// <summary>
/// Pressed limits each touch to one action: it is set on the first frame with a touch and cleared
/// only when no touch remains.
/// </summary>
private bool Pressed;
private bool GameChosen;
/// <summary>
/// GameNumber 0 leads to MiniGameScreen and 1 to the dodge game; FixedUpdate and both ad-closed
/// handlers read it.
/// </summary>
private int GameNumber;
private int counter;

private bool SharePressed;
private bool LikePressed;

/// <summary>
/// Delay before the first retry after a disconnect; later retries in TestNetworkConnection wait 60
/// seconds.
/// </summary>
private float CheckInterval = 30f;

/// <summary>
/// The handlers are reached through the type names, so they stay registered after this object is
/// gone unless removed here.
/// </summary>
void OnDestroy(){
	MyNetwork.OnConnected -= HandleOnConnected;
	MyNetwork.OnDisconnect -= HandleOnDisconnect;
	MyFB.OnFBLoggedIn -= HandleOnFBLoggedIn;
	MyFB.OnFBNotLoggedIn -= HandleOnFBNotLoggedIn;
	MyFB.OnFBProfilePictureLoaded -= HandleOnProfilePictureLoaded;
	MyUnityAd.OnVideoFinished -= HandleOnVideoFinished;
	MyAdMob.OnFullAdClosed -= HandleOnFullAdClosed;
}
void Awake(){
	MyNetwork.OnConnected += HandleOnConnected;
	MyNetwork.OnDisconnect += HandleOnDisconnect;
	MyFB.OnFBLoggedIn += HandleOnFBLoggedIn;
	MyFB.OnFBNotLoggedIn += HandleOnFBNotLoggedIn;
	MyFB.OnFBProfilePictureLoaded += HandleOnProfilePictureLoaded;
	MyUnityAd.OnVideoFinished += HandleOnVideoFinished;
	MyAdMob.OnFullAdClosed += HandleOnFullAdClosed;
}

/// <summary>
/// FixedUpdate does not load a scene when an ad was shown, so this handler completes the load with
/// the same GameNumber mapping.
/// </summary>
void HandleOnFullAdClosed ()
{
	MyTools.Log("MyAdmob Full Ad closed. Continue Loading...");
	switch(GameNumber){
		case 0:
			Application.LoadLevel("MiniGameScreen");	
			break;
		case 1:
			// A player whose MaxLevel is 0 goes to the Tutorial with Gems reset to 0; everyone
			// else goes straight to DodgeGame.
			if(MyPlayerData.MaxLevel == 0){
				MyPlayerData.Gems = 0;
				Application.LoadLevel("Tutorial");
			}else{
				Application.LoadLevel("DodgeGame");
			}
			break;
		default:break;
	}
}

/// <summary>
/// Same load as after an AdMob ad, for the Unity video ad path.
/// </summary>
void HandleOnVideoFinished ()
{
	MyTools.Log("MyUnityAd Full Ad closed. Continue Loading...");
	switch(GameNumber){
		case 0:
			Application.LoadLevel("MiniGameScreen");	
			break;
		case 1:
			if(MyPlayerData.MaxLevel == 0){
				MyPlayerData.Gems = 0;
				Application.LoadLevel("Tutorial");
			}else{
				Application.LoadLevel("DodgeGame");
			}
			break;
		default:break;
	}
}

void HandleOnProfilePictureLoaded ()
{
	MyTools.Log("Handler for Profile Picture load!");
	if(!ProfilePic.gameObject.activeSelf){
		ProfilePic.gameObject.SetActive(true);
		}
	// The texture is assigned only when none is set, so repeated load events keep the first
	// picture.
	if(ProfilePic.texture == null){
		ProfilePic.texture = DORVANEX.iMyFB.ProfilePic;
	}
}

void HandleOnDisconnect(){
	// ConErrShownAlready shows the connection message once per outage; HandleOnConnected clears
	// it.
	if(!MyGameData.ConErrShownAlready){
		MessageScreen.SetActive(true);
		MyGameData.ConErrShownAlready = true;
		MyEventManager.TriggerShowMessage("CONNECTION ERROR!");
	}
	MyTools.Log("Disconnected from Network! Will Check every "+CheckInterval +" secs.");

	// Only when the availability flag is false is a retry scheduled and the online-only buttons
	// hidden.
	if(!MyNetwork.isNetworkAvailable){
		Invoke("TestNetworkConnection",CheckInterval);
		MyTools.Log("Hiding FB Buttons!");
		if(FBShareButton.activeSelf){
			FBShareButton.SetActive(false);
		}
		if(FBLikeButton.activeSelf){
			FBLikeButton.SetActive(false);
		}
		MyTools.Log("Hiding Leader Board Text!");
		if(LeaderBoardText.activeSelf){
			LeaderBoardText.SetActive(false);
		}
	}
}
void TestNetworkConnection(){
	MyTools.Log("Invoking Testing Network Connection every 60secs.");
	// Cancelling first removes any other pending call of this name, such as one from Start and one
	// from HandleOnDisconnect, so only one retry chain continues.
	CancelInvoke("TestNetworkConnection");
	// A new attempt is scheduled only while both the flag and a fresh test report no network.
	if(!MyNetwork.isNetworkAvailable && !MyNetwork.NetworkTest()){
		Invoke("TestNetworkConnection",60f);
	}
}
void HandleOnConnected(){
	MyTools.Log("Handler on Connected Triggered! (GameScript)");
	MyGameData.ConErrShownAlready = false;
	MyTools.Log("Showing FB Buttons!");
	if(!FBShareButton.activeSelf){
		FBShareButton.SetActive(true);
	}
	if(!FBLikeButton.activeSelf){
		FBLikeButton.SetActive(true);
	}
	MyTools.Log("Showing Leader Board Text!");
	if(!LeaderBoardText.activeSelf){
		LeaderBoardText.SetActive(true);
	}
	// Services are initialized on reconnect only if not already done, so ones that could not start
	// offline get another chance.
	if(!DORVANEX.iMyAdMob.isInitialized){
		DORVANEX.iMyAdMob.Init();
	}
	
	if(!DORVANEX.iMyGooglePlay.isInitialized || !DORVANEX.iMyGooglePlay.Authenticated){
		DORVANEX.iMyGooglePlay.Init();
	}
	if(!DORVANEX.iMyIAB.isInitialized){
		DORVANEX.iMyIAB.Init();
	}
}
void HandleOnFBLoggedIn(){
	// SharePressed and LikePressed remember which button asked for the login, so that action
	// resumes once login succeeds.
	if(SharePressed){
		SharePressed = false;
		ShareClick();
	}else if(LikePressed){
		LikePressed = false;
		LikeClick();
	}else{
		//since connection is alright
		if(!FBShareButton.activeSelf && FB.IsLoggedIn){
			FBShareButton.SetActive(true);
		}
		if(!FBLikeButton.activeSelf && FB.IsLoggedIn){
			FBLikeButton.SetActive(true);
		}
	}
}
void HandleOnFBNotLoggedIn(){
	if(FBShareButton.activeSelf){
		FBShareButton.SetActive(false);
	}
	if(FBLikeButton.activeSelf){
		FBLikeButton.SetActive(false);
	}
}
	// Use this for initialization
	void Start () {
		// Passing false to SetParent keeps the prefab's local layout under GameUI instead of
		// preserving its world position.
		SettingScreen = Instantiate(Resources.Load("SettingsScreen")) as GameObject;
		SettingScreen.transform.SetParent(GameUI.transform,false);
		SettingScreen.SetActive(false);

		MessageScreen = Instantiate(Resources.Load("UniversalMsgScreen")) as GameObject;
		MessageScreen.transform.SetParent(GameUI.transform,false);

		// On a failed test the message screen stays active and ConErrShownAlready is set, so a
		// later disconnect event does not show the message twice.
		if(!MyNetwork.NetworkTest()){
			MyGameData.ConErrShownAlready = true;
			MyEventManager.TriggerShowMessage("CONNECTION ERROR!");
			//hide fb and leader board
			if(FBShareButton.activeSelf){
				FBShareButton.SetActive(false);
			}
			if(FBLikeButton.activeSelf){
				FBLikeButton.SetActive(false);
			}
			if(LeaderBoardText.activeSelf){
				LeaderBoardText.SetActive(false);
			}
			Invoke("TestNetworkConnection",60f);
		}else{
			MessageScreen.SetActive(false);
		}
		YMax = Camera.main.orthographicSize;
		// Walls sit 0.51 units beyond each screen edge; e.g. size 5 and aspect 1.6 give 8.51. XMax
		// subtracts Title1's half width so the title turns before leaving the view.
		WMax = YMax * Camera.main.aspect + 0.51f;
		XMax = YMax * Camera.main.aspect - Title1.renderer.bounds.extents.x;

		WallRight.transform.position = new Vector2(WMax,0);
		WallLeft.transform.position = new Vector2(-WMax,0);

	    InvokeRepeating("CreateBubble",0.5f,0.5f);
	}
	private void CreateBubble(){
		GameObject temp = Instantiate(Resources.Load("Bubble")) as GameObject;
		temp.transform.parent = Bubbles.transform;
		counter++;
		if(counter>=NumBubble){
			CancelInvoke("CreateBubble");
		}
		//make the bubble folder play sound for every instantiate
		if(!Bubbles.audio.isPlaying){
			Bubbles.audio.volume = MyGameData.FXVolume;
			Bubbles.audio.Play();
		}
	}
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0)
		{
			if(!Pressed){
				Pressed = true;
				Selected = MyTools.WhatIsClicked(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position));
				if(Selected != null){
					switch(Selected.name){
						// Bubbles are created from the "Bubble" resource, so their instances carry
						// this name; popping reuses the bubble through ResetPos.
						case "Bubble(Clone)":
							MyTools.Log("Bubble Popped!");
							Selected.GetComponent<BubbleScript>().ResetPos();
							audio.loop = false;
							audio.PlayOneShot(PopSound,MyGameData.FXVolume);
							break;
						case "Bubble Clear":
							// The dodge game bubble is ignored while the settings or message
							// screen is open.
							if(!SettingScreen.activeSelf && !MessageScreen.activeSelf){
								MyTools.Log("Dodge Game Clicked!");
								GameChosen = true;
								GameNumber = 1;
								audio.loop = false;
								audio.PlayOneShot(BubbleSelect,MyGameData.FXVolume);
							}
							break;
						default:break;
					}
				}
			}
		}else{
			Selected = null;
			Pressed = false;
		}
		
		// With TitleSpeed 0.01 and Title1 at XMax, the speed becomes -0.01 and further flips are
		// blocked for one second.
		if(Title1.transform.position.x >= XMax || Title1.transform.position.x <=-XMax){
			if(DirSwitch){
				TitleSpeed = -TitleSpeed;
				DirSwitch = false;
				Invoke("ChangeDir",1.0f);
			}
		}
	}
	void ChangeDir(){
		CancelInvoke("ChangeDir");
		DirSwitch = true;
	}
	void FixedUpdate(){
		Title1.transform.position = new Vector2(Title1.transform.position.x+TitleSpeed,Title1.transform.position.y);
		Title2.transform.position = new Vector2(Title2.transform.position.x-TitleSpeed,Title2.transform.position.y);

		if(GameChosen){
			// Cover gains FadeSpeed alpha per physics step; once it reaches 1, GameChosen is
			// cleared so the scene choice runs only once.
			if(Cover.alpha >= 1f){
				GameChosen = false;
				//show ads if there is
				if(MyNetwork.NetworkTest()){
					if(MyGameData.GameHaveAds){
						// When an ad was shown, the load is left to HandleOnFullAdClosed or
						// HandleOnVideoFinished.
						if(!MyTools.ShowRandomFullAd()){
							switch(GameNumber){
								case 0:
									Application.LoadLevel("MiniGameScreen");	
									break;
								case 1:
									if(MyPlayerData.MaxLevel == 0){
										MyPlayerData.Gems = 0;
										Application.LoadLevel("Tutorial");
									}else{
										Application.LoadLevel("DodgeGame");
									}
									break;
								default:break;
							}
						}
					}else{
						switch(GameNumber){
							case 0:
								Application.LoadLevel("MiniGameScreen");
								break;
							case 1:
								if(MyPlayerData.MaxLevel == 0){
									MyPlayerData.Gems = 0;
									Application.LoadLevel("Tutorial");
								}else{
									Application.LoadLevel("DodgeGame");
								}
								break;
						default:break;
						}
					}
				}else{

					switch(GameNumber){
					case 0:
						Application.LoadLevel("MiniGameScreen");	
						break;
					case 1:
							if(MyPlayerData.MaxLevel == 0){
								MyPlayerData.Gems = 0;
								Application.LoadLevel("Tutorial");
							}else{
								Application.LoadLevel("DodgeGame");
							}
							break;
						default:break;
						}
					}
			}else{
				Cover.alpha += MyGameData.FadeSpeed;
			}
		}
	}
	/// <summary>
	/// When the user is not authenticated, Google Play is initialized instead of opening the
	/// leaderboard.
	/// </summary>
	public void GCLBClicked(){
		if(!MessageScreen.activeSelf){
			audio.loop = false;
			audio.PlayOneShot(ButtonClick,MyGameData.FXVolume);
			if(MyNetwork.NetworkTest()){
				if(Social.localUser.authenticated){
					Social.ShowLeaderboardUI();
					
				}else{
					DORVANEX.iMyGooglePlay.Init();
				}
			}
		}
	}
	public void FBLoginClick(){
		if(!MessageScreen.activeSelf){
			if(!FB.IsLoggedIn){
				DORVANEX.iMyFB.Init();
			}else{
				MyEventManager.TriggerShowMessage("FB NOTIFICATION!");
			}
		}
	}
	/// <summary>
	/// Before login, SharePressed makes HandleOnFBLoggedIn call this again to post the feed after
	/// login.
	/// </summary>
	public void ShareClick(){
		if(!MessageScreen.activeSelf){
			audio.loop = false;
			audio.PlayOneShot(ButtonClick,MyGameData.FXVolume);
			if(!FB.IsLoggedIn){
				SharePressed = true;
				DORVANEX.iMyFB.Init();
			}else{
				//send feed post
				DORVANEX.iMyFB.Feed();
			}
		}
	}
	public void LikeClick(){
		if(!MessageScreen.activeSelf){
			audio.loop = false;
			audio.PlayOneShot(ButtonClick,MyGameData.FXVolume);
			if(!FB.IsLoggedIn){
				LikePressed = true;
				DORVANEX.iMyFB.Init();
			}else{//open facebook page
				Application.OpenURL("https://fanpage.example/pages/game-page");
			}
		}
	}
	public void MiniGamesClick (){
		if(!MessageScreen.activeSelf){
			audio.loop = false;
			audio.PlayOneShot(ButtonClick,MyGameData.FXVolume);
			GameChosen = true;
			GameNumber = 0;
		}
	}
	/// <summary>
	/// The show event is raised even when the screen was not activated here.
	/// </summary>
	public void ShowSettingsPressed(){
		if(!SettingScreen.activeSelf && !MessageScreen.activeSelf){
			SettingScreen.SetActive(true);
		}
		MyEventManager.TriggerShowSettings();
	}
}
