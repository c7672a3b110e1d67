/*
 * Wraps the Facebook SDK for a Unity scene: it initializes the SDK, logs the user in, fetches the
 * user's first name and profile picture, and sends invites, feed stories and scores. Control runs
 * from Init to SetInit, then through LoginCallBack when a login is needed, then to OnLoggedIn,
 * which starts the profile query and the picture load. Results are announced through static events
 * that other scripts subscribe to, while the picture and name are kept on the instance. Since
 * Awake sets AutoStart to false, Start calls Init only if another script sets AutoStart in
 * between.
 */
using UnityEngine;
using Facebook;
using Facebook.MiniJSON;
using System.Collections.Generic;

public class MyFB : MonoBehaviour {

	public delegate void FBHiding();
	public delegate void FBLoggedIn();
	public delegate void FBNotLoggedIn();
	public delegate void FBShowing();
	public delegate void FBProfilePictureLoaded();

	/// <summary>
	/// Awake sets Initialized, which is shared by all instances, while isInitialized belongs to one
	/// instance and tracks whether that instance has called FB.Init.
	/// </summary>
	public static bool Initialized = false;
	public static bool AutoStart = false;

	public bool isInitialized = false;
	public Texture2D ProfilePic = null;
	public string UserName = null;

	public static event FBLoggedIn OnFBLoggedIn;
	public static event FBNotLoggedIn OnFBNotLoggedIn;
	public static event FBShowing OnFBShow;
	public static event FBHiding OnFBHide;
	public static event FBProfilePictureLoaded OnFBProfilePictureLoaded;

	static FacebookDelegate gg;
	/// <summary>
	/// Counts resends of the profile query; OnLoggedIn resets it to 0, so each login gets up to
	/// three retries.
	/// </summary>
	int APIRetries = 0;

	void OnDestroy(){
	}

	void Awake(){
		AutoStart = false;
		Initialized = true;
	}

	void Start(){
		isInitialized = false;
		if (AutoStart) {
			Init ();
		}
		MyTools.Log ("MyFB Class Initialized!");
	}

	/// <summary>
	/// The SDK is initialized once; a later call, such as a press while logged out, goes straight
	/// to the login step.
	/// </summary>
	public void Init(){
		if (isInitialized) {
			MyTools.Log("MyFB Initialized already!");
			SetInit();
			return;
			}
		// SetInit runs when the SDK finishes initializing, and OnHideUnity runs when the SDK hides
		// or shows the game; isInitialized is set right after this call, before that callback
		// arrives.
		FB.Init (SetInit, OnHideUnity , null);
		MyTools.Log ("FaceBook Initializing!");
		isInitialized = true;
	}

	void SetInit()
	{
		
		if (FB.IsLoggedIn) {
			MyTools.Log ("FaceBook already Logged In");
			OnLoggedIn ();
		}
		else
		{
			MyTools.Log("FB Logging in!");
			FB.Login("email,publish_actions", LoginCallBack);
		}
	}
	
	void OnHideUnity (bool isGameShown)
	{
		// True means the game is visible again, so OnFBHide is raised; false raises OnFBShow.
		if(isGameShown) {
			MyTools.Log("FaceBook Resuming Game!");
			if(OnFBHide != null){OnFBHide();}
		} else {
			MyTools.Log("FaceBook Pausing Game!");
			if(OnFBShow != null){OnFBShow();}
		}
	}
	
	void LoginCallBack(FBResult result)
	{
		if (FB.IsLoggedIn) {
			MyTools.Log ("FaceBook LoginCallback User successfully logged in.");
			OnLoggedIn();
		}
		else {
			MyTools.Log ("User not logged in!");
			if(OnFBNotLoggedIn != null){OnFBNotLoggedIn();}
		}
	}
	
	void OnLoggedIn(){
		if(OnFBLoggedIn != null){OnFBLoggedIn();}
		MyTools.Log("Logged in. ID: " + FB.UserId);
		APIRetries = 0;
		// The profile query and the picture request are sent together, so their callbacks may
		// arrive in either order.
		FB.API("/me?fields=id,first_name,friends.limit(100).fields(first_name,id)",HttpMethod.GET, APICallback);
		LoadUserPicture ();
	}

	public void LoadUserPicture(){
		FB.API("/me/picture",HttpMethod.GET, MyPictureCallBack);
	}
	void MyPictureCallBack(FBResult result){
		// On error, ProfilePic keeps its previous value and no event is raised.
		if (result.Error == null) {
			ProfilePic = result.Texture;
			if(OnFBProfilePictureLoaded != null){OnFBProfilePictureLoaded();}
		}
	}

	/// <summary>
	/// On error the same query is sent again, at most 3 times a login, and UserName is set only
	/// from a successful reply.
	/// </summary>
	void APICallback(FBResult result){
		MyTools.Log ("APICallback triggerd!");
		if (result.Error != null) {
			MyTools.Log (result.Error);
			if (APIRetries < 3) {
				APIRetries++;
				FB.API("/me?fields=id,first_name,friends.limit(100).fields(first_name,id)",HttpMethod.GET, APICallback);
			}
			return;
		}
		var dict = Json.Deserialize(result.Text) as Dictionary<string,object>;
		MyTools.Log("Your first name is : "+ dict["first_name"].ToString()) ;
		UserName = dict["first_name"].ToString();
		
	}

	public void Invite(){
		MyTools.Log("FaceBook Invite Clicked!");
		FB.AppRequest("Try to beat my highscore in Bubble Dodge!  Are you up for the challenge", null, null, null, 100, string.Empty, "Play Bubble Dodge with me!", InviteCallBack);
	}
	void InviteCallBack(FBResult result) {
		MyTools.Log ("Invite Callback triggerd!");
		if (result != null) {
			var dict = Json.Deserialize (result.Text) as Dictionary<string,object>;

			// "cancelled" is checked before "request", and a reply with neither key logs nothing.
			object obj = 0;
			if (dict == null) {
				MyTools.Log ("Error sending request!");
			} else if (dict.TryGetValue ("cancelled", out obj)) {
				MyTools.Log ("User cancelled the invite!");
			} else if (dict.TryGetValue ("request", out obj)) {
				MyTools.Log ("Successfully send request!");
			}
		} else {
			MyTools.Log ("Error sending request!");
		}
	}

	public void Feed(){
		MyTools.Log ("onBragClicked");
		string msg = "I already completed " + MyPlayerData.MaxLevel + " levels of awesomeness! Can you beat that?";
		FB.Feed(link:"http://play.google.com/store/apps/details?id=com.LorleRel.BubbleDodge",
		        linkName:"Check out my spike dodging skills in this very addictive game!",
		        linkCaption:msg,
		        picture:"http://images.example/BDIcon256.png");
	}

	public void FBReportScore(int score){
		// When the user is not logged in, nothing is sent; otherwise a score of 250 is posted as
		// the string "250" under "score", and the reply is only logged.
		if (FB.IsLoggedIn) {
			Dictionary<string, string> scores = new Dictionary<string, string>();
			scores["score"] = score.ToString();
			FB.API("/me/scores", Facebook.HttpMethod.POST, delegate(FBResult r) {
				MyTools.Log("Result: "+r.Text);
			}, scores);
		}
	}
}
