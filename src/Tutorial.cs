/*
 * Runs a scripted tutorial as a sequence of steps tracked in the static SceneNumber, with each
 * Next press moving from 0 to 5. Each step shows one message panel and starts or stops timed
 * helpers through Invoke and InvokeRepeating: random player drift, automatic shield toggling and
 * the finger demo animations. Touch handling is allowed only while the static CanControl is true;
 * NextButtonPressed clears it, and ChangeStatus sets it again three seconds later.
 * TutorialInputScript reads SceneNumber and CanControl and raises MyEventManager's OnUserSpecial
 * event, which this class handles by toggling the shield. The Play and Main Menu buttons set
 * Fading and Select, and FixedUpdate fades Cover and then loads the chosen scene.
 */
using UnityEngine;
using UnityEngine.UI;



//-------------------------------------------------------
// Class: Tutorial
// Version: 1
// Description: Tutorial script to show users how to play
// the game.
//-------------------------------------------------------
public class Tutorial : MonoBehaviour {

	//****** VARIABLES
	public CanvasGroup Cover;
	private bool Fading;
	private int Select;
	/// <summary>
	/// Static, so TutorialInputScript can read these; Start resets them because static values carry
	/// over between scene loads.
	/// </summary>
	public static bool FollowPlayer = true;
	private float StatX, StatY;
	public static int SceneNumber;
	private GameObject BubbleWall;
	public GameObject StatusBar;
	public GameObject MainMenuButton;
	public GameObject PlayButton;
	public GameObject Player;
	public GameObject PlayerBubble;
	public GameObject PlayerShield;
	public GameObject NextButton;
	private GameObject Mines;
	private GameObject Gems;
	public GameObject DoubleClickFinger;
	public GameObject DoubleClickFingerRing;
	public GameObject TextPanel;
	public Text Msg1;
	public Text Msg2;
	public Text Msg3;
	public Text Msg4;
	public Text Msg5;
	public Text Msg6;
	public GameObject TheFinger;
	public GameObject TheFingerRing;
	public GameObject TwoFingerContainer;
	public GameObject RightHand;
	public GameObject RightHandRing;
	public GameObject LeftHand;
	public GameObject LeftHandRing;
	/// <summary>
	/// Counts ShowDoubleClicking calls; the shown demo switches every second call.
	/// </summary>
	private int EveryTwo;
	private bool ShowDoubleClick;
	public AudioClip ButtonClick;
	public static bool CanControl;

	//****** METHODS
	void OnDestroy(){
		// MyEventManager is accessed through its type, so the subscription is static; removing the
		// handler stops the event from calling a destroyed object.
		MyEventManager.OnUserSpecial -= HandleOnUserSpecial;
	}//--- End of OnDestroy ---

	void Awake(){
		MyEventManager.OnUserSpecial += HandleOnUserSpecial;
	}//--- End of Awake ---

	/// <summary>
	/// Toggles the shield at once and turns MyPlayerData.CanUseAbility back on after one second.
	/// </summary>
	private void HandleOnUserSpecial(){
		AutoUse();
		Invoke("EnableAbilityUse", 1f);
	}//--- End of HandleOnUserSpecial() ---

	private void EnableAbilityUse(){
		CancelInvoke("EnableAbilityUse");
		MyPlayerData.CanUseAbility = true;
	}//--- End of EnableAbilityUse ---


	//----------------------------------
	void Start () {
		MyGameData.isTutorial = true;
		SceneNumber = 0;
		FollowPlayer = true;
		CanControl = false;
		// The wall is created only to measure its rendered size for placing the status bar, and is
		// destroyed a few lines later.
		BubbleWall = Instantiate(Resources.Load("Bubble Blue")) as GameObject;
		BubbleWall.transform.position = new Vector2(0f, 0f);
		BubbleWall.transform.localScale = Vector3.one;
		BubbleWall.transform.localScale *= MyGameData.BWallScaler;

		// StatX puts the bar's centre at -UnityXMax plus one wall width plus its own half-width;
		// StatY puts its top edge at the bottom of a wall centred on the origin.
		StatX = -MyGameData.UnityXMax + BubbleWall.renderer.bounds.size.x + StatusBar.renderer.bounds.extents.x;
		StatY = -BubbleWall.renderer.bounds.extents.y - StatusBar.renderer.bounds.extents.y;
		BubbleWall.SetActive(false);
		StatusBar.transform.position = new Vector2(StatX, StatY);

		Destroy(BubbleWall);
		StatusBar.SetActive(false);

		ShowMessage(true, 1);
		
		TheFingerRing.SetActive(false);
		TheFinger.transform.position = new Vector2((Player.transform.position.x + 3f), 
		                                           Player.transform.position.y - 5f);
		Mines = Instantiate(Resources.Load("Mines")) as GameObject;
		// The mine starts at a random x between -2 and 2, near the bottom; the static DGMineScript
		// fields set its motion.
		Mines.transform.position = new Vector2(Random.Range(-2f, 2f), -3.5f);
		Mines.transform.parent = GameObject.Find("Mines").transform;
		DGMineScript.Moving = true;
		DGMineScript.Speed = 2f;

		// Random drift starts after one second and repeats every two; scene 1 touch input cancels
		// it.
		InvokeRepeating("MovePlayer", 1f, 2f);
	}//--- End of Start ---

	private void MovePlayer(){
		Player.rigidbody2D.velocity = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		// The random direction is normalised so the player always drifts at speed 2, whatever the
		// two random values.
		Player.rigidbody2D.velocity = Player.rigidbody2D.velocity.normalized * 2f;
	}//--- End of MovePlayer ---

	void Update(){// Check User Inputs
		// Runs every frame while a touch is held, so these steps repeat on each frame but set the
		// same state.
		if((Input.touchCount > 0) && CanControl){// If there is one or more touches, check if they're active
			// Scene 1: the first touch after control is enabled stops the drift and the following
			// finger and brings back the Next button.
			if(SceneNumber == 1){
				CancelInvoke("MovePlayer");
				Player.rigidbody2D.velocity = Vector2.zero;
				ShowMessage(false, 0);
				NextButton.SetActive(true);
				NextButton.transform.localPosition = new Vector2(270, 300);
				FollowPlayer = false;
				TheFinger.SetActive(false);
			}//--- End of if
			if(SceneNumber == 4){
				ShowMessage(false, 0);
				NextButton.SetActive(true);
				NextButton.transform.localPosition = new Vector2(270, 300);
			}//--- End of if
		}//--- End of if
	}//--- End of Update ---

	void FixedUpdate () {
		// Once Cover reaches full opacity, Select 1 loads "MainMenu" and Select 2 loads
		// "DodgeGame".
		if(Fading){
			if(Cover.alpha >= 1){
				Fading = false;
				if(Select == 1){
					Application.LoadLevel("MainMenu");
				}else if(Select == 2){
					Application.LoadLevel("DodgeGame");
				}//--- End of if else ---
			}else if(Cover.alpha < 1){
				Cover.alpha += MyGameData.FadeSpeed;
			}//--- End of if else ---
		}//--- End of if
		// Keeps the hint finger 2 units right of and below the player while it drifts.
		if(FollowPlayer){
			TheFinger.transform.position = new Vector2((Player.transform.position.x + 2f), 
			                                           Player.transform.position.y - 2f);
		}//-- End of if
	}//--- End of FixedUpdate ---

	public void PlayButtonPressed(){
		audio.loop = false;
		audio.PlayOneShot(ButtonClick, MyGameData.FXVolume);
		MyTools.Log("Fading to the game!");
		Fading = true;
		// Leaving for the game also ends tutorial mode; MainMenuPressed leaves
		// MyGameData.isTutorial unchanged.
		Select = 2;
		if(MainMenuButton.activeSelf){
			MainMenuButton.SetActive(false);
		}//--- End of if
		if(PlayButton.activeSelf){
			PlayButton.SetActive(false);
		}//--- End of if
		MyGameData.isTutorial = false;
	}//--- End of PlayButtonPressed ---

	public void MainMenuPressed(){
		audio.loop = false;
		audio.PlayOneShot(ButtonClick, MyGameData.FXVolume);
		MyTools.Log("Fading to MainMenu!");
		Fading = true;
		Select = 1;
		if(MainMenuButton.activeSelf){
			MainMenuButton.SetActive(false);
		}//--- End of if
		if(PlayButton.activeSelf){
			PlayButton.SetActive(false);
		}//--- End of if
	}//--- End of MainMenuButtonPRessed ---

	/// <summary>
	/// Scheduled three seconds after some Next presses so that touch input is accepted only after
	/// that delay.
	/// </summary>
	private void ChangeStatus(){
		CancelInvoke("ChangeStatus");
		CanControl = true;
	}//--- End of ChangeStatus() ---

	/// <summary>
	/// Alternates each call: turning the shield on restores the bubble colour from
	/// MyPlayerData.OldColor, and turning it off saves the colour and redraws it at alpha 0.2.
	/// </summary>
	private void AutoUse(){
		Player.audio.PlayOneShot(Player.audio.clip, MyGameData.FXVolume);
		Player.particleSystem.Play();
		if(!PlayerShield.activeSelf){
			PlayerShield.SetActive(true);
			PlayerBubble.renderer.material.color = MyPlayerData.OldColor;
		}else{
			PlayerShield.SetActive(false);
			MyPlayerData.OldColor = PlayerBubble.renderer.material.color;
			PlayerBubble.renderer.material.color = new Color(MyPlayerData.OldColor.r, MyPlayerData.OldColor.g,
			                                                 MyPlayerData.OldColor.b, 0.2f);
		}//--- End of if else ---
	}//--- End pf AutoUse ---

	/// <summary>
	/// Trace from EveryTwo 0 and ShowDoubleClick false: calls 1 and 2 play the two-hand demo, call
	/// 3 resets the count and switches to the double-tap demo for calls 3 and 4, and so on, so each
	/// demo runs for two calls (four seconds).
	/// </summary>
	private void ShowDoubleClicking(){
		if(EveryTwo == 2){
			EveryTwo = 0;
			ShowDoubleClick = !ShowDoubleClick;
		}//--- End of if
		
		if(ShowDoubleClick){
			TwoFingerContainer.SetActive(false);
			DoubleClickFinger.SetActive(true);
			DoubleClickFingerRing.SetActive(true);

			DoubleClickFinger.animation.Play();
			DoubleClickFingerRing.animation.Play();
		}else{
			DoubleClickFinger.SetActive(false);
			TwoFingerContainer.SetActive(true);
			RightHand.animation.Play();
			RightHandRing.animation.Play();
			LeftHand.animation.Play();
			LeftHandRing.animation.Play();
		}//--- End of if else ---
		EveryTwo++;
	}//--- End of ShowDoubleClicking ---

	/// <summary>
	/// Each press runs the setup for the current step and increments SceneNumber; after step 4
	/// SceneNumber is 5 and further presses only clear CanControl.
	/// </summary>
	public void NextButtonPressed(){
		CanControl = false;
		switch(SceneNumber){
		case 0: ShowMessage(true, 2);
			TheFinger.SetActive(true);
			NextButton.SetActive(false);
			// Scene 1 touch input waits three seconds after this press.
			Invoke("ChangeStatus", 3);
			SceneNumber++;
			break;
		case 1: ShowMessage(true, 3);
			StatusBar.SetActive(true);
			NextButton.transform.localPosition = new Vector2(270, -300);
			// Drift restarts after scene 1 stopped it, while the status bar is shown.
			InvokeRepeating("MovePlayer", 1f, 2f);
			SceneNumber++;
			break;
		case 2: ShowMessage(true, 4);
			// The first toggle happens immediately, then one every five seconds until step 3
			// cancels it.
			InvokeRepeating("AutoUse", 0f, 5f);
			SceneNumber++;
			break;
		case 3: MyPlayerData.CanUseAbility = true;
			CancelInvoke("AutoUse");
			PlayerShield.SetActive(false);
			NextButton.SetActive(false);
			ShowMessage(true, 5);
			SceneNumber++;
			// The demo starts three seconds later and repeats every two seconds until step 4
			// cancels it.
			InvokeRepeating("ShowDoubleClicking", 3f, 2f);
			Invoke("ChangeStatus", 3);
			break;
		case 4: ShowMessage(true, 6);
			CancelInvoke("ShowDoubleClicking");
			DoubleClickFinger.SetActive(false);
			TwoFingerContainer.SetActive(false);
			SceneNumber++;
			NextButton.SetActive(false);
			break;
		default: break;
		}//--- End of switch ---
		// Cleared again after the switch, so only the delayed ChangeStatus can turn control back
		// on.
		CanControl = false;

	}//--- End of NextButtonPressed ---

	/// <summary>
	/// Hides all six messages before showing the one numbered num; values outside 1–6, such as 0,
	/// leave all of them hidden.
	/// </summary>
	private void ShowMessage(bool PanelOn, int num){
		if(PanelOn){
			TextPanel.SetActive(true);
		}else{
			TextPanel.SetActive(false);
		}//--- End of if else ---

		// Guarantees that all messages are turned off.
		Msg1.gameObject.SetActive(false);
		Msg2.gameObject.SetActive(false);
		Msg3.gameObject.SetActive(false);
		Msg4.gameObject.SetActive(false);
		Msg5.gameObject.SetActive(false);
		Msg6.gameObject.SetActive(false);

		switch(num){
		case 1: Msg1.gameObject.SetActive(true);
			break;
		case 2: Msg2.gameObject.SetActive(true);
			break;
		case 3: Msg3.gameObject.SetActive(true);
			break;
		case 4: Msg4.gameObject.SetActive(true);
			break;
		case 5: Msg5.gameObject.SetActive(true);
			break;
		case 6: Msg6.gameObject.SetActive(true);
			break;
		default: break;
		}//--- End pf Switch ---
	}//--- End of ShowMessage ---
	//--- End of Methods ---
	
}// *** End of Class ***
