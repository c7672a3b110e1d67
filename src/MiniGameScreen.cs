/*
 * Runs the mini-game menu: it sets up side walls and a stream of floating bubbles, shows which
 * mini games are unlocked, lets a one-finger drag scroll the list vertically, and pops bubbles
 * that are tapped. Start sizes the walls, styles the buttons, builds a hidden group of pop bubbles
 * and then schedules CreateBubbles. Pressing a mini-game button moves that hidden group onto the
 * button, hides the button and schedules DelayLoad one second later. DelayLoad sets GameChosen,
 * which makes FixedUpdate fade in Cover until it is fully opaque and then load the "MainMenu"
 * scene. The main-menu button sets GameChosen directly.
 */
using UnityEngine;
using UnityEngine.UI;



//----------------------------------------------------------
// Class: MiniGameScreen
// Version: 1
// Description: Controls the MiniGame Menu
//----------------------------------------------------------
public class MiniGameScreen : MonoBehaviour {

	//****** VARIABLES ******
	private const int NumBubble = 50;
	/// <summary>
	/// Number of bubbles placed in the pop group; all of them are shown together when a mini game
	/// is pressed.
	/// </summary>
	private const int PopBubbleNum = 15;
	/// <summary>
	/// Scroll multiplier: the list moves twice as far as the finger, so a 1.5 unit drag moves it 3
	/// units.
	/// </summary>
	private const float InputAdjuster = 2f;
	public CanvasGroup Cover;
	public GameObject ScrollView;
	public Text GemCountTxt;
	public GameObject MG1;
	public Button MG1Button;
	public Text MG1Txt;
	public GameObject MG2;
	public Button MG2Button;
	public Text MG2Txt;
	public GameObject MG3;
	public Button MG3Button;
	public Text MG3Txt;
	public GameObject MG4;
	public Button MG4Button;
	public Text MG4Txt;
	public GameObject MG5;
	public Button MG5Button;
	public Text MG5Txt;
	public GameObject MG6;
	public Button MG6Button;
	public Text MG6Txt;
	public GameObject Bubbles;
	public GameObject PopBubbles;
	public GameObject WallRight;
	public GameObject WallLeft;
	public AudioClip ButtonPressSound;
	public AudioClip PopSound;
	public AudioClip LockSound;
	public AudioClip UnlockSound;
	/// <summary>
	/// YMax is the camera's half-height; WMax is the half-width plus a margin, and it sets where
	/// the side walls go.
	/// </summary>
	private float YMax;
	private float WMax;
	/// <summary>
	/// Number of floating bubbles created so far, compared with NumBubble to stop the spawning.
	/// </summary>
	private int counter;
	/// <summary>
	/// Both start from MG1Button's colours and differ only in pressedColor.
	/// </summary>
	private ColorBlock LockColors;
	private ColorBlock UnlockColors;

	/// <summary>
	/// Object under the finger when the current touch began, or null.
	/// </summary>
	private GameObject Selected;
	private bool Pressed;
	private bool GameChosen;
	private int GameNumber;
	/// <summary>
	/// Drag state: YDiff is the finger's vertical travel since TouchSLoc, and ScrollViewLoc is the
	/// list position when the touch began.
	/// </summary>
	private float YDiff;
	private Touch MyTouch;
	private int FiD;
	private Vector2 TouchSLoc;
	private Vector2 TouchCLoc;
	private Vector2 ScrollViewLoc;
	private Vector2 AdjustedLoc;






	//****** METHODS ******
	void Start () {
		YMax = Camera.main.orthographicSize;
		// Example: orthographicSize 5 and aspect 0.5625 give a half-width of 2.8125, so the walls
		// stand at ±3.3225, just past the screen edges.
		WMax = YMax * Camera.main.aspect + 0.51f;
		WallRight.transform.position = new Vector2(WMax, 0);
		WallLeft.transform.position = new Vector2(-WMax, 0);

		GemCountTxt.text = "= " + MyPlayerData.Gems;
		LockColors = MG1Button.colors;
		UnlockColors = MG1Button.colors;
		LockColors.pressedColor = Color.green;
		UnlockColors.pressedColor = Color.red;
		ProcessMiniGames();
		FormBubblePop();

		// First bubble after 0.5 s, then one every 0.5 s, so NumBubble (50) bubbles take about 25
		// seconds.
		InvokeRepeating("CreateBubbles", 0.5f, 0.5f);
	}//--- End of Start ---


	/// <summary>
	/// Builds the pop group once: each bubble is parented to PopBubbles at its position, with
	/// BubbleScript off and no velocity, so it stays still until UnlockMiniGame shows the group.
	/// </summary>
	private void FormBubblePop(){
		GameObject[] pop = new GameObject[PopBubbleNum];

		for(int i=0;i<PopBubbleNum;i++){
			pop[i] = Instantiate(Resources.Load("Bubble")) as GameObject;
			pop[i].transform.position = PopBubbles.transform.position;
			pop[i].transform.parent = PopBubbles.transform;
			pop[i].GetComponent<BubbleScript>().enabled = false;
			pop[i].rigidbody2D.velocity = Vector2.zero;
		}//--- End of for loop ---
		// Hidden until UnlockMiniGame calls SetActive(true).
		PopBubbles.SetActive(false);
	}//--- End of FormBubblePop ---

	/// <summary>
	/// Called repeatedly by InvokeRepeating from Start; each call adds one bubble under Bubbles.
	/// </summary>
	private void CreateBubbles(){
		GameObject bubble = Instantiate(Resources.Load("Bubble")) as GameObject;
		bubble.transform.parent = Bubbles.transform;
		counter++;

		// The repeat is cancelled on the call that makes the count reach NumBubble, so exactly
		// that many bubbles are made.
		if(counter >= MiniGameScreen.NumBubble){
			CancelInvoke("CreateBubbles");
		}//--- End of if
		// Starts the looping bubble sound on the first call; later calls see it playing and skip
		// this.
		if(!Bubbles.audio.isPlaying){
			Bubbles.audio.loop = true;
			Bubbles.audio.volume = MyGameData.FXVolume;
			Bubbles.audio.Play();
		}//--- End of if
	}//--- End of CreateBubbles ---

	/// <summary>
	/// A mini game whose MyGameData flag is false keeps the look set in the scene.
	/// </summary>
	private void ProcessMiniGames(){
		// MiniGame 1
		if(MyGameData.MG1Unlocked){
			MG1Button.colors = LockColors;
			MG1Txt.color = Color.green;
			MG1Txt.text = "UNLOCKED";
		}//--- End of if
		if(MyGameData.MG2Unlocked){
			MG2Button.colors = LockColors;
			MG2Txt.color = Color.green;
			MG2Txt.text = "UNLOCKED";
		}//--- End of if
		if(MyGameData.MG3Unlocked){
			MG3Button.colors = LockColors;
			MG3Txt.color = Color.green;
			MG3Txt.text = "UNLOCKED";
		}//--- End of if
		if(MyGameData.MG4Unlocked){
			MG4Button.colors = LockColors;
			MG4Txt.color = Color.green;
			MG4Txt.text = "UNLOCKED";
		}//--- End of if
		if(MyGameData.MG5Unlocked){
			MG5Button.colors = LockColors;
			MG5Txt.color = Color.green;
			MG5Txt.text = "UNLOCKED";
		}//--- End of if
		if(MyGameData.MG6Unlocked){
			MG6Button.colors = LockColors;
			MG6Txt.color = Color.green;
			MG6Txt.text = "UNLOCKED";
		}//--- End of if
	}//--- End of ProcessMiniGames ---

	/// <summary>
	/// Only the first touch is read. A new press pops a tapped bubble; holding the same finger
	/// drags ScrollView; releasing all fingers clears the press state.
	/// </summary>
	void Update() {
		//*** Check User Scroll Input ***
		if(Input.touchCount > 0){
			MyTouch = Input.GetTouch(0);
			TouchCLoc = Camera.main.ScreenToWorldPoint(MyTouch.position); // Convert Touch Point into World Coordinates
			// The first frame of a touch records the start point and the list position that later
			// frames measure the drag from.
			if(!Pressed){
				Pressed = true;
				FiD = MyTouch.fingerId;
				TouchSLoc = TouchCLoc;
				ScrollViewLoc = ScrollView.transform.position;
				Selected = MyTools.WhatIsClicked(TouchSLoc);
				// Check What GameObject User Clicked On
				if(Selected != null){
					switch(Selected.name){
					// Instantiated bubbles carry Unity's "(Clone)" suffix, so this name matches
					// floating bubbles and pop bubbles alike.
					case "Bubble(Clone)":
						MyTools.Log("Bubble Popped!");
						Selected.GetComponent<BubbleScript>().ResetPos();
						audio.loop = false;
						audio.PlayOneShot(PopSound, MyGameData.FXVolume);
						break;
					default:
						break;
					}// --- End of Switch ---
				}// *** End of if ***
			}else if(Pressed){
				// Process Touch Input
				if(FiD == MyTouch.fingerId){// Check for single finger
					// Example: ScrollViewLoc.y 5 and a 1.5 unit upward drag give AdjustedLoc.y 5 +
					// 1.5 × 2 = 8, which is within the clamp range of 5 to 20.
					YDiff = TouchCLoc.y - TouchSLoc.y;
					AdjustedLoc = new Vector2(0, (ScrollViewLoc.y + YDiff * InputAdjuster));
					// Upward drags move the list only while MG6 is below y = -3; otherwise the
					// start point follows the finger so no upward travel builds up. Downward drags
					// always apply.
					if(MG6.transform.position.y < -3f || YDiff <= 0){
						ScrollView.transform.position = new Vector2(0, Mathf.Clamp(AdjustedLoc.y, 5f, 20f));
						// At the lower bound the start point follows the finger, so the clamped
						// drag distance counts again from zero.
						if(ScrollView.transform.position.y <= 5f){
							TouchSLoc = TouchCLoc;
						}// *** End of if ***
					}else{
						TouchSLoc = TouchCLoc;
					}//--- End of if else ---
				}// *** End of if ***
			}//--- End of if else ---
		}else{
			// With no touches the next touch is treated as a new press.
			Selected = null;
			Pressed = false;
		}//--- End of if else ---
	}//--- End of Update ---

	void FixedUpdate () {
		if(GameChosen){
			if(Cover.alpha >= 1){
				// GameNumber values 0 and 1–6 all reach the load of "MainMenu"; GameChosen is
				// cleared first so the load is started only once.
				switch(GameNumber){
				case 0:	GameChosen = false;
					Application.LoadLevel("MainMenu");
					break;
				default:GameChosen = false;
					Application.LoadLevel("MainMenu");
					break;
				}//--- End of switch ---
			}else{
				// Alpha rises by FadeSpeed every physics step, so the fade time depends on
				// FadeSpeed and the fixed timestep.
				Cover.alpha += MyGameData.FadeSpeed;
			}//--- End of if else ---
		}//--- End of if ---
	}//--- End of FixedUpdate ---




	public void MainMenuPressed(){
		audio.loop = false;
		audio.PlayOneShot(ButtonPressSound, MyGameData.FXVolume);
		GameChosen = true;
		GameNumber = 0;
	}//--- End of MainMenuPressed ---


	/// <summary>
	/// Button callback; num is the mini game index, 1 to 6.
	/// </summary>
	public void MGPressed(int num){
		UnlockMiniGame(num);
	}//--- End of MGPressed ---


	/// <summary>
	/// For 1 to 6 the matching button's Button, collider and Image are turned off, the pop group
	/// appears at that mini game, and GameNumber records the index.
	/// </summary>
	private void UnlockMiniGame(int num){
		switch(num){
		case 1: 
			PopBubbles.transform.position = MG1.transform.position;
			MG1Button.enabled = false;
			MG1Button.GetComponent<CircleCollider2D>().enabled = false;
			MG1Button.GetComponent<Image>().enabled = false;
			PopBubbles.SetActive(true);
			// GetComponentInChildren returns one Rigidbody2D, so the force is applied to a single
			// pop bubble.
			PopBubbles.GetComponentInChildren<Rigidbody2D>().AddForceAtPosition(new Vector2(1, 1), Vector2.zero);
			GameNumber = 1;
			break;
		case 2: 
			PopBubbles.transform.position = MG2.transform.position;
			MG2Button.enabled = false;
			MG2Button.GetComponent<CircleCollider2D>().enabled = false;
			MG2Button.GetComponent<Image>().enabled = false;
			PopBubbles.SetActive(true);
			PopBubbles.GetComponentInChildren<Rigidbody2D>().AddForceAtPosition(new Vector2(1, 1), Vector2.zero);
			GameNumber = 2;
			break;
		case 3: 
			PopBubbles.transform.position = MG3.transform.position;
			MG3Button.enabled = false;
			MG3Button.GetComponent<CircleCollider2D>().enabled = false;
			MG3Button.GetComponent<Image>().enabled = false;
			PopBubbles.SetActive(true);
			PopBubbles.GetComponentInChildren<Rigidbody2D>().AddForceAtPosition(new Vector2(1, 1), Vector2.zero);
			GameNumber = 3;
			break;
		case 4: 
			PopBubbles.transform.position = MG4.transform.position;
			MG4Button.enabled = false;
			MG4Button.GetComponent<CircleCollider2D>().enabled = false;
			MG4Button.GetComponent<Image>().enabled = false;
			PopBubbles.SetActive(true);
			PopBubbles.GetComponentInChildren<Rigidbody2D>().AddForceAtPosition(new Vector2(1, 1), Vector2.zero);
			GameNumber = 4;
			break;
		case 5: 
			PopBubbles.transform.position = MG5.transform.position;
			MG5Button.enabled = false;
			MG5Button.GetComponent<CircleCollider2D>().enabled = false;
			MG5Button.GetComponent<Image>().enabled = false;
			PopBubbles.SetActive(true);
			PopBubbles.GetComponentInChildren<Rigidbody2D>().AddForceAtPosition(new Vector2(1, 1), Vector2.zero);
			GameNumber = 5;
			break;
		case 6: 
			PopBubbles.transform.position = MG6.transform.position;
			MG6Button.enabled = false;
			MG6Button.GetComponent<CircleCollider2D>().enabled = false;
			MG6Button.GetComponent<Image>().enabled = false;
			PopBubbles.SetActive(true);
			PopBubbles.GetComponentInChildren<Rigidbody2D>().AddForceAtPosition(new Vector2(1, 1), Vector2.zero);
			GameNumber = 6;
			break;
		default: 
			break;
		}//--- End of Switch ---
		// Runs for every num, including values outside 1–6, where GameNumber keeps its previous
		// value.
		Invoke("DelayLoad", 1f);
	}//--- End of UnlockMiniGame ---


	/// <summary>
	/// Scheduled by UnlockMiniGame; setting GameChosen makes FixedUpdate start the fade.
	/// </summary>
	private void DelayLoad(){
		CancelInvoke("DelayLoad");
		GameChosen = true;
	}//--- End of DelayLoad ---
	//--- End of Methods ---

}//--- End of Class: MiniGameScreen ---
