using UnityEngine;

/// <summary>
/// Handles all user input
/// </summary>
public class DGInputScript : MonoBehaviour {

    public delegate void UserClick();
 
    public delegate void UserUnClick();
 
    public static event UserClick OnUserClick;
 
    public static event UserClick OnUserUnClick;

    Touch MyTouch;
    int FiD;
    float TimeLapsed;
    float TimeStart;
    public GameObject Player;
    public GameObject Selected;
    bool Pressed;
    float XDiff;
    float YDiff;
    public float XLimit;
    public float YLimit;
    public float BannerAdjust;

    // Touch Start Location (When you first Tap the screen)
    Vector2 TouchSLoc;
    Vector2 TouchCLoc;
    Vector2 OrigPlayerLoc;
    Vector2 AdjustedLoc;

    GameObject BubbleWall;
    Vector2 WSize; // Bubble Wall geomentry

	// Use this for initialization
	void Start () {
		// This overwrites any value set in the inspector, so the top bound is never reduced by a
		// banner here.
		BannerAdjust = 0.0f;
        if(Player == null){
            MyTools.Log("(DGInputScript) - Player GameObject not assigned!");
        }
        MyTools.Log("Banner Adjust Size : " + BannerAdjust.ToString());
        // A wall instance is created only to measure its scaled size, then destroyed right away.
        BubbleWall =  Instantiate(Resources.Load("Bubble Blue")) as GameObject;
        BubbleWall.transform.position = Vector2.zero;
        BubbleWall.transform.localScale = Vector3.one;
        BubbleWall.transform.localScale *= MyGameData.BWallScaler;
        WSize =  BubbleWall.renderer.bounds.size;
        BubbleWall.SetActive(false);
        Destroy(BubbleWall);
        
        // Bounds are half extents in world units: e.g. orthographic size 5 at aspect 0.5 gives
        // YLimit 5 and XLimit 2.5, before the wall and player sizes are subtracted.
        YLimit = Camera.main.orthographicSize;
        XLimit = YLimit * Camera.main.aspect;
        YLimit -= WSize.y;
        XLimit -= WSize.x;
        // Adjust for the Player size so the player isn't half off the screen
        YLimit -= Player.GetComponentInChildren<SpriteRenderer>().bounds.extents.y;
        XLimit -= Player.GetComponentInChildren<SpriteRenderer>().bounds.extents.x;
        TimeStart = 0.0f;
        TimeLapsed = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
        if(Input.touchCount > 0){
            // A second finger while the first is held fires the special; CanUseAbility limits it
            // to one use per level.
            if(MyGameData.UserSpecialAllowed && Input.touchCount == 2){ // Equal to 2 since the player is holding down their finger
                if(MyPlayerData.CanUseAbility && DodgeGame.Playing){ // User is able to use their special
                    if(MyPlayerData.AbilityCount > 0 && MyPlayerData.ActiveAbility <= MyPlayerData.AbilityCount){ // Activate the special
                        MyPlayerData.CanUseAbility = false; // Set for single use per level
                        MyEventManager.TriggerUserSpecial();
                    }
                }
            }
            TimeLapsed = Time.time;
            MyTouch = Input.GetTouch(0);
            TouchCLoc = Camera.main.ScreenToWorldPoint(MyTouch.position); // The current location of the touch
            if(!Pressed && DodgeGame.Playing){ // We are not pressing and we are playing
                // If user double taps the screen activate special
                if(MyGameData.UserSpecialAllowed){
                    // Two new presses less than 0.3s apart count as a double tap; a slower press
                    // restarts the timer.
                    if(TimeLapsed - TimeStart < 0.3f){ // We have two taps
                        if(MyPlayerData.AbilityCount > 0 && MyPlayerData.ActiveAbility <= MyPlayerData.AbilityCount && MyPlayerData.CanUseAbility){
                            MyPlayerData.CanUseAbility = false; // Set for single use per level
                            MyEventManager.TriggerUserSpecial();
                        }
                    }else{
                        TimeStart = Time.time;
                    }
                }
                Pressed = true;
                // Only the finger that started the drag moves the player; other touches are
                // ignored until release.
                FiD = MyTouch.fingerId;
                TouchSLoc = TouchCLoc; // Original click location
                OrigPlayerLoc = Player.transform.position; // original player loc
                Selected = MyTools.WhatIsClicked(TouchSLoc); // returns game object if touch is over it or null
                if (OnUserClick != null){
                    OnUserClick(); 
                }
            }else if(Pressed && DodgeGame.Playing && FiD == MyTouch.fingerId){ // We are now moving the user
                XDiff = TouchCLoc.x - TouchSLoc.x;
                YDiff = TouchCLoc.y - TouchSLoc.y;
                // The player moves by the drag offset times Sensitivity from where it started, not
                // to the finger position.
                AdjustedLoc = new Vector2(OrigPlayerLoc.x + (XDiff * MyGameData.Sensitivity),OrigPlayerLoc.y + (YDiff * MyGameData.Sensitivity));
                // Lets move the player only if the wasn't a health gem been click
                if(Selected != null && Selected.name.Equals("Player")){ // What was selected is the player i.e we are wanting to move the player
                    // Check for click location is within bounds so as user can still drag the player
                    if((TouchCLoc.x >= -XLimit && TouchCLoc.x <= XLimit) && (TouchCLoc.y >= -YLimit && TouchCLoc.y <= YLimit - BannerAdjust)){
                        // When the player itself was touched it follows the finger exactly, but
                        // only while the finger is inside the bounds.
                        Selected.transform.position = TouchCLoc; // Selected is the player object
                    }
                }else{
                    Player.transform.position = new Vector2(Mathf.Clamp(AdjustedLoc.x,-XLimit,XLimit),Mathf.Clamp(AdjustedLoc.y,-YLimit,YLimit - BannerAdjust));
                    // Test we are outside the screen then we want to reset TouchStart and the original position so we don't get any abrupt movements
                    if(AdjustedLoc.x <= -XLimit || AdjustedLoc.x >= XLimit || 
                    AdjustedLoc.y <= -YLimit || AdjustedLoc.y >= YLimit - BannerAdjust){
                        // Re-anchoring at the edge makes a drag back inward respond at once,
                        // instead of first making up the distance dragged past the limit.
                        TouchSLoc = TouchCLoc;
                        OrigPlayerLoc = Player.transform.position;
                    }
                }
            }
        }else if(Pressed && Input.touchCount <= 0){ // User has Released touch
            MyTools.Log("User Release Touch!");
            Pressed = false;
            Selected = null;
            if (OnUserUnClick != null){
                OnUserUnClick(); 
            }
        }
	}


    // Make sure the player is within bounds
    void FixedUpdate(){
        // This catches movement from physics or other scripts that the clamp in Update does not
        // cover.
        if(Player.transform.position.x < -XLimit){
            Player.transform.position = new Vector2(-XLimit,Player.transform.position.y);
        }
        if(Player.transform.position.x > XLimit){
            Player.transform.position = new Vector2(XLimit,Player.transform.position.y);
        }
        if(Player.transform.position.y < -YLimit){
            Player.transform.position = new Vector2(Player.transform.position.x,-YLimit);
        }
        if(Player.transform.position.y > YLimit - BannerAdjust){
            Player.transform.position = new Vector2(Player.transform.position.x,YLimit - BannerAdjust);
        }
    }
}
