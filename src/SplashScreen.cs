using UnityEngine;

//--------------------------------------------------------------
// Class: SplashScreen
// Version: 1
// Description: On Splash Screen.
//--------------------------------------------------------------
public class SplashScreen : MonoBehaviour {

	//****** Variables ******
	private CanvasGroup CGroup;
	private bool show;
	private bool fade;

	//****** Methods ******
	void Start(){
		CGroup = GetComponent<CanvasGroup>();
		// Starts hidden; FixedUpdate fades it in.
		CGroup.alpha = 0;
		show = true;
		fade = false;

		// Get network information
		if(!MyNetwork.NetworkTested){
			MyNetwork.NetworkTest();
		}//--- End of if

		MyTools.DebugEnabled = false;
	}//--- End of Start ---

	void Update(){
		if((Input.touchCount > 0) || Input.GetMouseButtonDown(0)){
			// A touch or click skips the wait: the screen jumps to full alpha and starts fading
			// out, with the online services set up as at the end of the wait.
			if(!fade){
				CGroup.alpha = 1;
				show = false;
				StartFade();
			}//--- End of if
		}//--- End of if
	}//--- End of Update ---

	void FixedUpdate(){
		if(show){
			// Snaps to 1 once alpha reaches 0.9 and holds for 2 seconds before fading out.
			if(CGroup.alpha < 0.9f){
				CGroup.alpha += MyGameData.FadeSpeed;
			}else{
				CGroup.alpha = 1;
				show = false;
				Invoke("StartFade", 2);
			}//--- End of if else ---
		}else if(fade){
			if(CGroup.alpha > 0){
				CGroup.alpha -= MyGameData.FadeSpeed;
			}else{
				// The load event fires before the next scene loads.
				MyEventManager.TriggerLoadNewLevel();
				fade = false;
				Application.LoadLevel("MainMenu");
			}//--- End of if else ---
		}//--- End of if else ---
	}//--- End of FixedUpdate ---

	private void StartFade(){
		// Online services are set up only if the network test found a connection.
		if(MyNetwork.isNetworkAvailable){
			DORVANEX.iMyGooglePlay.Init();
			DORVANEX.iMyIAB.Init();

		}//--- End of if
		CancelInvoke("StartFade");
		fade = true;
	}//--- End of StartFade ---
	//--- End of Methods ---

}
