using UnityEngine;


//----------------------------------------------------
// Class: TutorialInputScript
// Version: 1
// Description: Handles the tutorial input.
//----------------------------------------------------
public class TutorialInputScript : MonoBehaviour {

	//**** Variables ****
	private Touch MyTouch;
	private int FiD;
	public GameObject Player;
	public GameObject Selected;

	private bool Pressed;
	private float XDiff, YDiff, Sensitivity = 2.5f;
	public float XLimit, YLimit;
	private float BannerAdjust;

	private Vector2 TouchSLoc;
	private Vector2 TouchCLoc;
	private Vector2 OrigPlayerLoc;
	private Vector2 AdjustedLoc;

	private GameObject BubbleWall;
	private Vector2 WSize;
	private float TimeLapsed, TimeStart;

	//*** Methods ***
	//--------------
	void Start () {
		BannerAdjust = 0;
		if(Player == null){// Check if player is assigned
			MyTools.Log("(DGInputScript) - Player GameObject not assigned!");
		}//--- End of if

		MyTools.Log("Banner Adjust Size : " + BannerAdjust);

		BubbleWall = Instantiate(Resources.Load("Bubble Blue")) as GameObject;
		BubbleWall.transform.position = Vector2.zero;
		BubbleWall.transform.localScale = Vector3.one;
		BubbleWall.transform.localScale *= MyGameData.BWallScaler;
		// The wall is made only to measure its size and is destroyed straight away.
		WSize = BubbleWall.renderer.bounds.size;
		BubbleWall.SetActive(false);
		Destroy(BubbleWall);

		YLimit = Camera.main.orthographicSize;
		// Half the screen height and width, shrunk by the wall size and then by the player's half
		// size.
		XLimit = YLimit * Camera.main.aspect;

		//*** Calculate Boundaries ***
		// Adjust World Limit with Bubble Wall
		YLimit -= WSize.y;
		XLimit -= WSize.x;
		// Adjust World Limit with Player
		YLimit -= Player.GetComponentInChildren<SpriteRenderer>().bounds.extents.y;
		XLimit -= Player.GetComponentInChildren<SpriteRenderer>().bounds.extents.x;
	}//--- End of Start ---

	void Update(){ // Check User Inputs
		if(Input.touchCount > 0){// If there is one or more touches, check if they're active
			// Check for double Click
			if(Input.touchCount == 2 && Tutorial.CanControl && (Tutorial.SceneNumber == 4) &&
			   MyPlayerData.CanUseAbility){
				MyPlayerData.CanUseAbility = false;
				MyEventManager.TriggerUserSpecial();
			}//--- End of if

			TimeLapsed = Time.time;
			MyTouch = Input.GetTouch(0);
 			TouchCLoc = Camera.main.ScreenToWorldPoint(MyTouch.position); // Convert Touch Point into World Coordinates
			// Process Single Touch
			if(!Pressed && Tutorial.CanControl && (Tutorial.SceneNumber == 4) && MyPlayerData.CanUseAbility){
				// A second touch starting within 0.3 seconds of the last start counts as a double
				// tap.
				if(TimeLapsed - TimeStart < .3f){
					MyPlayerData.CanUseAbility = false;
					MyEventManager.TriggerUserSpecial();
				}else{
					TimeStart = Time.time;
				}//--- End of if else ---
				Pressed = true;
			}//--- End of if

			// Player Movement Controls
			if(!Pressed && Tutorial.CanControl && Tutorial.SceneNumber == 1){
				Pressed = true;
				FiD = MyTouch.fingerId;
				TouchSLoc = TouchCLoc;
				OrigPlayerLoc = Player.transform.position;
				Selected = MyTools.WhatIsClicked(TouchSLoc);
			}else if(Pressed && FiD == MyTouch.fingerId && Tutorial.CanControl && Tutorial.SceneNumber == 1){
				XDiff = TouchCLoc.x - TouchSLoc.x;
				YDiff = TouchCLoc.y - TouchSLoc.y;

				// Relative drag scaled by Sensitivity: a 1 unit finger move shifts the player 2.5
				// units.
				AdjustedLoc = new Vector2((OrigPlayerLoc.x + XDiff * Sensitivity), 
				                          (OrigPlayerLoc.y + YDiff * Sensitivity));
				// If Selected is the Player, then allows Input Pan otherwise it won't work.
				if((Selected != null) && Selected.name.Equals("Player")){
					if(TouchCLoc.x >= -XLimit && TouchCLoc.x <= XLimit &&
					   TouchCLoc.y >= -YLimit && TouchCLoc.y <= YLimit-BannerAdjust){
						Selected.transform.position = TouchCLoc;
					}//--- End of if
				}else{
					Player.transform.position = new Vector2(Mathf.Clamp(AdjustedLoc.x, -XLimit, XLimit), 
					                                        Mathf.Clamp(AdjustedLoc.y, -YLimit, YLimit-BannerAdjust));
					// At a limit the reference points are reset, so a reversed drag moves the
					// player at once.
					if(AdjustedLoc.x <= -XLimit || AdjustedLoc.x >= XLimit || 
					   AdjustedLoc.y <= -YLimit || AdjustedLoc.y >= YLimit-BannerAdjust){
						TouchSLoc = TouchCLoc;
						OrigPlayerLoc = Player.transform.position;
					}//--- End of if
				}//--- End of if else ---
			}//--- End of if else ---
		}else if(Pressed && Input.touchCount <= 0){
			MyTools.Log("User Release Touch!");
			Pressed = false;
			Selected = null;
		}
	}// *** End of Update ***

	void FixedUpdate(){
		// Check boundaries
		if(Player.transform.position.x < -XLimit+.5f){
			Player.transform.position = new Vector2(-XLimit+.5f, 
			                                        Player.transform.position.y);
		}//--- End of if
		if(Player.transform.position.x > XLimit-.5f){
			Player.transform.position = new Vector2(XLimit-.5f, 
			                                        Player.transform.position.y);
		}//--- End of if
		if(Player.transform.position.y < -YLimit+.5f){
			Player.transform.position = new Vector2(Player.transform.position.x, 
			                                        -YLimit+.5f);
		}//--- End of if
		if(Player.transform.position.y > YLimit-BannerAdjust){
			Player.transform.position = new Vector2(Player.transform.position.x, 
			                                        YLimit-BannerAdjust);
		}
	}//--- End of FixedUpdate ---
	//--- End of Methods ---

}//*** End of Class ***
