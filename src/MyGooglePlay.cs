/*
 * Connects the game to Google Play Games. Init configures and activates the platform, then starts
 * sign-in. ProcessAuthentication reconciles the locally stored player name and scores with the
 * signed-in account, retries any score upload left pending in PlayerPrefs, and loads the
 * leaderboard. DidLeaderBoardLoad then merges the leaderboard result into MyPlayerData. Listeners
 * learn the outcome through two static events: one is raised only on success, the other after
 * every attempt that reaches the callback.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


public class MyGooglePlay : MonoBehaviour
{
	public static bool Initialized;
	public static bool AutoStart;
	public bool isInitialized;
	
	public bool Authenticated;
	public bool AuthenticationDone;
	private bool AskedAlready;
	public string LBName;
	public Texture2D ProfilePic;
	public string UserName;
	
	
	public delegate void GPAuthenticated();
	public static event GPAuthenticated OnGPAuthenticated;
	
	public delegate void GPAuthProcessComplete();
	public static event GPAuthProcessComplete OnGPAuthComplete;
	
	
	
	private UnityEngine.SocialPlatforms.ILeaderboard MyLB;
	
	void Awake()
	{
		AutoStart = false;
		Initialized = true;
	}
	
	void Start()
	{
		
		Authenticated = false;
		AuthenticationDone = false;
		isInitialized = false;
		AskedAlready = false;
		// A leaderboard id of NoLeaderBoard disables score upload and leaderboard loading in
		// ProcessAuthentication.
		LBName = "YOUR_LEADERBOARD_ID";
		
		if(AutoStart) {Init();}
		
		MyTools.Log("MyGooglePlay Class Initialized!");
	}

	/// <summary>
	/// The first call configures, activates and authenticates. Later calls retry authentication at
	/// most once, guarded by AskedAlready. After SignOut clears isInitialized, the next call runs
	/// the full setup again.
	/// </summary>
	public void Init()
	{
		if(!isInitialized)
		{
			GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
					.WithInvitationDelegate(BCG.iMyGPMultiplayer.OnInvitationReceived).Build();
			
			PlayGamesPlatform.InitializeInstance(config);
			PlayGamesPlatform.DebugLogEnabled = MyTools.DebugEnabled;
			
			PlayGamesPlatform.Activate();
			isInitialized = true;
			
			AuthenticateUser();
		}
		else
		{
			if(!AskedAlready)
			{
				AskedAlready = true;
				AuthenticateUser();
			}
		}
		
	}
	
	
	private void AuthenticateUser()
	{
		// Skips the request when the user is already signed in, so AuthenticationDone keeps its
		// previous value and no events fire.
		if(!Social.localUser.authenticated)
		{
			AuthenticationDone = false;
			MyTools.Log("Starting user authentication!");
			Social.localUser.Authenticate(ProcessAuthentication);
			
		}
		else
		{
			MyTools.Log("User Authenticated already!");
		}
		

	}
	
	/// <summary>
	/// The stored player name is read first because the success path compares it with the account
	/// name. On a match, pending scores are uploaded and the leaderboard is loaded. Otherwise
	/// BestScore is reset to 0 and the account name is adopted.
	/// </summary>
	private void ProcessAuthentication(bool success)
	{
		MyTools.Log("Retreiving Google Play Data if available!");
		
		if (PlayerPrefs.HasKey("Player Name"))
		{
			MyPlayerData.PlayerName = PlayerPrefs.GetString("Player Name");
		}
		else
		{
			MyTools.Log("No Player Name in PlayerPrefs!");
			MyPlayerData.PlayerName = "NewPlayer";
			
		}
		
		if(success) //Authentication Succeeded
		{
			
			Authenticated = true;
			if(OnGPAuthenticated != null) {OnGPAuthenticated.Invoke();}
			
			
			MyTools.Log("Successfully logged in! : " + Social.localUser.userName);
			
			if(MyPlayerData.PlayerName.Equals(Social.localUser.userName))
			{
				MyTools.Log("Player Name is the same as Social Name: " + MyPlayerData.PlayerName + " " + Social.localUser.userName);
				if (PlayerPrefs.HasKey("GP Need To Save"))
				{
					if(PlayerPrefs.GetInt("GP Need To Save")== 1) {MyPlayerData.GPNeedToSave = true;}
					else {MyPlayerData.GPNeedToSave = false;}
					
				}
				else
				{
					
					MyPlayerData.GPNeedToSave = false;
					
				}
				
				
				if(MyPlayerData.GPNeedToSave)	
				{
					if (PlayerPrefs.HasKey("GP Score"))
					{
						MyPlayerData.GPScore = PlayerPrefs.GetInt("GP Score");
					}
					else
					{
						
						MyPlayerData.GPScore = 0;
						
					}
					if(LBName != "NoLeaderBoard")
					{
						ReportScore(MyPlayerData.GPScore, LBName);
					}
					else
					{
						MyTools.Log("LeaderBoard Name not yet set! Please set it to upload scores.");
					}
					
					// The flag is cleared right after the request is sent, and ReportScore's
					// callback sets it back to true if the upload fails.
					MyPlayerData.GPNeedToSave = false;
				}
				
				 
				if(LBName != "NoLeaderBoard")
				{
					MyLB = Social.CreateLeaderboard();
					MyLB.id = LBName;
					MyLB.LoadScores(result => DidLeaderBoardLoad(result));
				}
				else
				{
					MyTools.Log("LeaderBoard Scores will not be loaded! LeaderBoard name is not yet set!");
				}
			}
			
			else
			{
				MyTools.Log("Player name different than Social Name: " + MyPlayerData.PlayerName + " " + Social.localUser.userName);
				MyPlayerData.BestScore = 0;
				MyPlayerData.PlayerName = Social.localUser.userName;
			}
			
		}
		else
		{
			MyTools.Log("Failed to authenticate!");
			Authenticated = false;
			if (PlayerPrefs.HasKey("Best Score"))
			{
				MyPlayerData.BestScore = PlayerPrefs.GetInt("Best Score");
			}
			else
			{
				MyPlayerData.BestScore = 0;
			}
			
			
		}
		
		// Set and announced after both outcomes, so waiting code is released even when sign-in
		// fails.
		AuthenticationDone = true;
		if(OnGPAuthComplete != null) {OnGPAuthComplete.Invoke();}
		
	
		
	}
	
	private void DidLeaderBoardLoad(bool result)
	{
		if(result)       //Loading Leaderboard succeeds
		{
			MyTools.Log("Leader Board Successfully loaded!");
			
				// Only raises local scores: a stored GPScore of 120 and a leaderboard value of 150
				// make both GPScore and BestScore 150, while a lower leaderboard value changes
				// nothing.
				if(MyPlayerData.GPScore < MyLB.localUserScore.value)
				{
					MyPlayerData.GPScore = (int)MyLB.localUserScore.value;
					MyPlayerData.BestScore = (int)MyLB.localUserScore.value;
				}
			
			
		}
		else
		{
			MyTools.Log("Leader Board failed to load!");
			if (PlayerPrefs.HasKey("Best Score"))
			{
				MyPlayerData.BestScore = PlayerPrefs.GetInt("Best Score");
			}
			else
			{
				MyPlayerData.BestScore = MyPlayerData.GPScore;
			}
		}
		
		
	}
	
	public void RevealAchievement(string id)
	{
		// Progress 0 reveals a hidden achievement without unlocking it.
		Social.ReportProgress(id, 0.0, (bool success) => {
		    if (success){MyTools.Log("Successfully revealed achievement!");}
		    else{MyTools.Log("Error revealing achievement!");}
		});
		
	}
	
	public static void UnlockAchievement(string id)
	{
		Social.ReportProgress(id, 100.0, (bool success) => {
		    if (success){MyTools.Log("Successfully unlocked achievement!");}
		    else{MyTools.Log("Error unlocking achievement!");}
		});
		
	}
	
	public static void ReportAchievementProgress(string id, int progress)
	{
		
		// Adds progress as steps to an incremental achievement rather than setting a percentage.
		PlayGamesPlatform.Instance.IncrementAchievement(id, progress, (bool success) => {
		    if (success){MyTools.Log("Successfully reported achievement progress!");}
		    else{MyTools.Log("Error reporting achievement progress!");}
		});	
		
	}

	public void ReportScore(long score, string LeaderBoardID)
	{
		
		// Both outcomes record the score in GPScore, and only a failure leaves GPNeedToSave true.
		Social.ReportScore (score, LBName,(bool success) => {
			if (success) {
				MyTools.Log("Successfully reported score!");
				MyPlayerData.GPNeedToSave = false;
				MyPlayerData.GPScore = (int)score;
			} else {
				MyTools.Log("Error reporting score!"); 
				MyPlayerData.GPNeedToSave = true;
				MyPlayerData.GPScore = (int)score; 
			}		
		});
		
	}
	
	void OnLevelWasLoaded(int num)
	{
	
		if(Application.loadedLevelName != "SplashScreen" )
		{
			
		}
		
	}
	
	void Update() 
	{


	}
	
	/// <summary>
	/// Clearing isInitialized makes the next Init rebuild the configuration and authenticate again.
	/// </summary>
	public void SignOut()
	{
		MyLB = null;
		isInitialized = false;
		
		PlayGamesPlatform.Instance.SignOut();
	}


}
