/*
 * Drives the settings panel: it slides in and out vertically and holds the auto-start toggle,
 * volume and sensitivity sliders, Facebook invite and no-ads purchase. MyEventManager show and
 * hide events call ShowSettings and DoneButton, which set SetShowing or SetHiding. FixedUpdate
 * moves the panel by MsgDisplaySpeed each step, and Update snaps it to the target and clears the
 * flag once reached. Hiding ends with the panel deactivated, so it must be reactivated before it
 * can show again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsScript : MonoBehaviour {
public GameObject CheckMark;
public Image ButtonAutoUse;
public Button FBInviteButton;
public Slider VolumeSlider;
public Slider SensitivitySlider;
public AudioClip ButtonClick;
public AudioClip ToggleSound;
public Text NoAdInfo;
/// <summary>
/// Local y the panel rests at when hidden; ShowPos is left at 0, so the shown position is y 0.
/// </summary>
private float HidePos = 1500f;
private bool SetShowing;
private bool SetHiding;
private float ShowPos;

private bool InvitePressed;

void OnDestroy(){
	MyFB.OnFBLoggedIn -= HandleOnFBLoggedIn;
	MyEventManager.onShowSettings -= HandleonShowSettings;
	MyEventManager.onHideSettings -= HandleonHideSettings;
	MyIAB.OnUserBoughtItem -= HandleOnUserBoughtItem;
}
void Awake(){
	MyFB.OnFBLoggedIn += HandleOnFBLoggedIn;
	MyEventManager.onShowSettings += HandleonShowSettings;
	MyEventManager.onHideSettings += HandleonHideSettings;
	MyIAB.OnUserBoughtItem += HandleOnUserBoughtItem;
}

void HandleOnUserBoughtItem (int ItemNum)
{
	// Item 1 is the no-ads purchase: ads are turned off and the banner hidden if AdMob is
	// initialized.
	if(ItemNum == 1){
		MyTools.Log("User bought no ads successfully! (SettingsScript)");
		NoAdInfo.text = "Thank you!\n for purchasing.";
		//no more ads
		MyGameData.GameHaveAds = false;
		if(DORVANEX.iMyAdMob.isInitialized){
			DORVANEX.iMyAdMob.BannerAd.Hide();
		}
	}
}

void HandleonHideSettings ()
{
	DoneButton();
}

void HandleonShowSettings ()
{
	ShowSettings();
}

void HandleOnFBLoggedIn ()
{
	// InvitePressed resumes the invite that started the login.
	if(InvitePressed){
		InvitePressed = false;
		FBInviteClick();
	}
}
	// Use this for initialization
	void Start () {
		VolumeSlider.value = MyGameData.FXVolume;
		SensitivitySlider.value = MyGameData.Sensitivity;
		if(MyGameData.AutoStart){
			CheckMark.SetActive(true);
			ButtonAutoUse.color = Color.green;
		}else{
			CheckMark.SetActive(false);
			ButtonAutoUse.color = Color.red;
		}
		if(!MyGameData.GameHaveAds){
			NoAdInfo.text = "You are already\nplaying the\nNo-Ads Version.";
		}
	}

	// Update is called once per frame
	void Update () {
	if(SetShowing){
		if(gameObject.transform.localPosition.y <= ShowPos){
			SetShowing = false;
			// Snapping corrects any overshoot from the last MsgDisplaySpeed step.
			gameObject.transform.localPosition = new Vector2(0,ShowPos);
			}
		}
	if(SetHiding){
		if(gameObject.transform.localPosition.y >= HidePos){
			SetHiding = false;
			gameObject.transform.localPosition = new Vector2(0,HidePos);
		 	// The panel deactivates itself after hiding; GameScript.ShowSettingsPressed activates
		 	// it again.
		 	gameObject.SetActive(false);
			}
		}
	}
	void FixedUpdate(){
		if(SetShowing){
			gameObject.transform.position = new Vector2(0,gameObject.transform.position.y-MyGameData.MsgDisplaySpeed);
				}
		if(SetHiding){
			gameObject.transform.position = new Vector2(0,gameObject.transform.position.y+MyGameData.MsgDisplaySpeed);
		}
	}
	public void SwitchMode(){
		audio.loop = false;
		audio.PlayOneShot(ToggleSound,MyGameData.FXVolume);
		MyGameData.AutoStart = !MyGameData.AutoStart;
		if(MyGameData.AutoStart){
			CheckMark.SetActive(true);
			ButtonAutoUse.color = Color.green;
		}else{
			CheckMark.SetActive(false);
			ButtonAutoUse.color = Color.red;
		}
	}
	public void FBInviteClick(){
		audio.loop = false;
		audio.PlayOneShot(ButtonClick,MyGameData.FXVolume);
		if(!FB.IsLoggedIn){
			InvitePressed = true;
			DORVANEX.iMyFB.Init();
		}else{
			DORVANEX.iMyFB.Invite();
		}
	}
	public void AdjustVolume(){
		MyGameData.FXVolume = VolumeSlider.value;
		AudioSource[] temp = FindObjectsOfType<AudioSource>();
		// Only sources playing now get the new volume; idle ones keep theirs.
		foreach(AudioSource source in temp){
			if(source.isPlaying){
				source.volume = MyGameData.FXVolume;
			}
		}
	}
	public void AdjustSensitivity(){
		MyGameData.Sensitivity = SensitivitySlider.value;
	}
	public void DoneButton(){
		// No restart while already hiding or when already at HidePos; starting to hide also
		// cancels any show in progress.
		if(!SetHiding){
			if(gameObject.transform.localPosition.y != HidePos){
				audio.loop = false;
				audio.PlayOneShot(ButtonClick,MyGameData.FXVolume);
				SetShowing = false;
				SetHiding = true;
			}
		}
	}
	public void ShowSettings(){
		if(!SetShowing){
			if(gameObject.transform.localPosition.y != ShowPos){
				audio.loop = false;
				audio.PlayOneShot(ButtonClick,MyGameData.FXVolume);
				SetHiding = false;
				SetShowing = true;
			}
		}
		if(!MyGameData.GameHaveAds){
			NoAdInfo.text = "You are already\nplaying the\nNo-Ads Version.";
		}
	}
	public void PurchaseNoAds(){
		if(MyNetwork.NetworkTest()){
			if(MyGameData.GameHaveAds){//if there are ads puchase!
				// Opens the message screen of whichever scene is loaded; other scenes only raise
				// the message event.
				switch(Application.loadedLevelName){
					case "MainMenu":GameScript.MessageScreen.SetActive(true);break;
					case "DodgeGame": DodgeGame.MessageScreen.SetActive(true);break;
					default:break;
				}
				MyEventManager.TriggerShowMessage("PURCHASE NO-ADS!");
			}else{
				NoAdInfo.text = "You are already\nplaying the\nNo-Ads Version.";
			}
		}else{
				MyEventManager.TriggerShowMessage("CONNECTION ERROR!");
		}
	}
	public void InfoButtonPressed(){
		Application.LoadLevel("Tutorial");
	}
	public void RestoreButtonPressed(){
		MyEventManager.TriggerShowMessage("CHECK AND RESTORE!");
	}

	
}
