/*
 * Runs one level of a dodge game. Start reads MyPlayerData.MaxLevel to choose the mine count,
 * background colour and mine speed, and to decide whether this is a bonus level. It then spawns
 * either mines or a fixed grid of gems and waits for PlayButtonPressed, which starts a one-second
 * countdown and random gem and shield spawning. Events from MyEventManager and the ad and purchase
 * helpers drive gem collection, shield hits, game over and rewards. Game over or the countdown
 * reaching zero slides up a result panel (LCScreen) while FixedUpdate fades in Cover and counts
 * the gem totals up. The MainMenu and Reset buttons set Select, slide the panel down and finish
 * the fade, and a scene then loads either directly or after a full-screen ad closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DodgeGame : MonoBehaviour 
{
	/// <summary>
	/// Sizes the Mines array and caps the spawn loop in Start. Levels 301 and above use it as their
	/// mine count.
	/// </summary>
	private const int MaxMineCount = 10;

	public GameObject PlayerShield;

	/// <summary>
	/// Current visibility of the shield. BlinkShield writes it, and PlayerShieldBlink inverts it to
	/// toggle the shield.
	/// </summary>
	private bool Blink;

	public Text TimerTxt;
	public CanvasGroup Cover;
	/// <summary>
	/// While true, FixedUpdate raises Cover.alpha by MyGameData.FadeSpeed on every fixed step. The
	/// result panels set it, and so do the MainMenu and Reset buttons.
	/// </summary>
	private bool Fading;
	/// <summary>
	/// Scene to load once the fade ends: 1 loads MainMenu and 2 reloads DodgeGame. Any other value
	/// loads nothing. FixedUpdate and both ad callbacks read it.
	/// </summary>
	private int Select;
	public GameObject WallTile;
	/// <summary>
	/// Measured in Start and subtracted from the top of the gem spawn range in SpawnGem.
	/// </summary>
	private float WallTileHeight;
	public GameObject GemContainer;

	public GameObject LCScreen;
	public GameObject LCBonusLine;
	public Text LCSTitleTxt;
	public Text GemCollectedTxt;

	public Text MineMultiplierTxt;

	public Text TotalGemsTxt;

	public GameObject LCClickMeBonus;
	public GameObject LCClickBonusImage;

	/// <summary>
	/// Count-up state for the result panel. LCScreenAnimating runs the count-up, LCSMoving and
	/// LCSMovingUp control the slide and its direction, and TxtCounter holds the number currently
	/// shown.
	/// </summary>
	private bool LCScreenAnimating;
	private bool LCSMovingUp;
	private bool LCSMoving;
	private int TxtCounter;

	public GameObject StoreScreen;
	public Text Item1Title,Item1Price;
	public Text Item2Title,Item2Price;
	public Text Item3Title,Item3Price;

	/// <summary>
	/// Half-widths of the spawn area, set in Start to 80% of MyGameData.UnityXMax and UnityYMax.
	/// </summary>
	private float XMax,YMax;
	public GameObject Bubble;
	public GameObject BubblePop;
	public GameObject PlayButton;
	public GameObject ResetButton;
	public GameObject MainMenuButton;
	public GameObject NextLevelButton;
	public GameObject SettingsButton;

	/// <summary>
	/// Range in seconds for the random delay between gem spawns.
	/// </summary>
	private float MinTimeSpawnGem = 0.1f;
	private float MaxTimeSpawnGem = 1.5f;

	/// <summary>
	/// Counted per grid cell in CreateBonusLevel: 18 rows plus 1 per column, so 19 × 8 = 152,
	/// whether or not a cell near the centre was skipped.
	/// </summary>
	private int GemCount;
	/// <summary>
	/// Distance the panel moves on each fixed step, and its local Y when shown and when hidden.
	/// </summary>
	private float LCSMoveSpeed = 0.5f;
	private float ShownYPos = 40;
	private float HiddenYPos = -1500;
	/// <summary>
	/// Completion bonus per mine. A level with 3 mines adds 3 × 100 = 300 gems.
	/// </summary>
	private int BonusAmount = 100;

	/// <summary>
	/// Static, so other scripts can read them. Playing also makes HandleOnGameOver act only once
	/// per run.
	/// </summary>
	public static bool Paused;
	public static bool Playing;

	public AudioClip ButtonClick;
	public AudioClip TickTock;
	public AudioClip LevelSound1;
	public AudioClip LevelSound2;
	public AudioClip Kaching;

	/// <summary>
	/// Created in Start and made static so other scripts can reach the overlays.
	/// </summary>
	public static GameObject SettingScreen;
	public GameObject GameUI;
	public static GameObject MessageScreen;
	/// <summary>
	/// Limits the Google Play login prompt to once for each load of this scene.
	/// </summary>
	private bool AskedAlready;

	private GameObject[] Mines=new GameObject[MaxMineCount];
	private int TimeLeft;
	private Color32 BGColor;
	private int MineCount;

	/// <summary>
	/// Removes the same eight handlers that Awake added, so the static events do not keep calling
	/// this component after it is destroyed.
	/// </summary>
	void OnDestroy()
	{
		MyEventManager.OnGameOver -= HandleOnGameOver;
		MyEventManager.OnPlayerCollect -= HandleOnPlayerCollect;
		MyEventManager.OnHitEvent -= HandleOnHitEvent;
		MyUnityAd.OnRewardVideoFinished -= HandleOnRewardVideoFinished;
		MyIAB.OnUserBoughtItem -= HandleOnUserBoughtItem;
		MyEventManager.onShowStore -= HandleonShowStore;
		MyUnityAd.OnVideoFinished -= HandleOnVideoFinished;
		MyAdMob.OnFullAdClosed -= HandleOnFullAdClosed;
	}

	/// <summary>
	/// Subscribes before Start runs, so events raised during set-up or play reach this component.
	/// </summary>
	void Awake()
	{
		MyEventManager.OnGameOver += HandleOnGameOver;
		MyEventManager.OnPlayerCollect += HandleOnPlayerCollect;
		MyEventManager.OnHitEvent += HandleOnHitEvent;
		MyUnityAd.OnRewardVideoFinished += HandleOnRewardVideoFinished;
		MyIAB.OnUserBoughtItem += HandleOnUserBoughtItem;
		MyEventManager.onShowStore += HandleonShowStore;
		MyUnityAd.OnVideoFinished += HandleOnVideoFinished;
		MyAdMob.OnFullAdClosed += HandleOnFullAdClosed;
	}

	/// <summary>
	/// Finishes the scene load that FixedUpdate deferred after a full-screen ad was shown, using
	/// the Select value set by the button the player pressed.
	/// </summary>
	void HandleOnFullAdClosed ()
	{
		MyTools.Log("Full Ad Closed now! Continue Loading...");

		if(Select==1)
		{
			Application.LoadLevel("MainMenu");
		}
		if(Select==2)
		{
			Application.LoadLevel("DodgeGame");
		}
	}

	/// <summary>
	/// Loads the chosen scene the same way as a closed full ad, after hiding the bonus button so it
	/// cannot be pressed again.
	/// </summary>
	void HandleOnVideoFinished ()
	{
		MyTools.Log("Something wrong with reward video!");

		//Just in case if something went wrong!
		if(LCClickMeBonus.activeSelf)
		{
			LCClickMeBonus.SetActive(false);
		}

		if(Select==1)
		{
			Application.LoadLevel("MainMenu");
		}
		if(Select==2)
		{
			Application.LoadLevel("DodgeGame");
		}
	}

	/// <summary>
	/// Opened by the onShowStore event and closed again by ClickProduct.
	/// </summary>
	void HandleonShowStore ()
	{
		StoreScreen.SetActive(true);
	}

	/// <summary>
	/// Products 1–3 show a purchase message and close the store. Any other number only closes it.
	/// </summary>
	public void ClickProduct(int productnum)
	{
		switch (productnum) 
		{
		case 1:
			MyEventManager.TriggerShowMessage("BUY PACK OF GEMS!");
			StoreScreen.SetActive(false);
			break;
		case 2:
			MyEventManager.TriggerShowMessage("BUY SACK OF GEMS!");
			StoreScreen.SetActive(false);
			break;
		case 3:
			MyEventManager.TriggerShowMessage("BUY BARREL OF GEMS!");
			StoreScreen.SetActive(false);
			break;
		case 4:
			StoreScreen.SetActive(false);
			break;
		default:
			StoreScreen.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Item 1 turns off ads and hides the banner. Items 2–4 add that item's gem Value. An unknown
	/// number logs and returns before the display refresh is scheduled, and a known item refreshes
	/// the gem total one second later.
	/// </summary>
	void HandleOnUserBoughtItem (int ItemNum)
	{
		switch (ItemNum) 
		{
		case 1:
			MyGameData.GameHaveAds = false;
			DORVANEX.iMyAdMob.BannerAd.Hide();
			break;
		case 2:
			MyPlayerData.Gems += DORVANEX.iMyIAB.Item2.Value;
			break;
		case 3:
			MyPlayerData.Gems += DORVANEX.iMyIAB.Item3.Value;
			break;
		case 4:
			MyPlayerData.Gems += DORVANEX.iMyIAB.Item4.Value;
			break;
		default:
			MyTools.Log("Error delivering bought items to game!");
			return;
		}
		Invoke("ApplyUserBoughtGems",1);
	}

	void ApplyUserBoughtGems()
	{
		// Cancels any other pending refresh by name, so two purchases within the same second
		// produce a single refresh and a single sound.
		CancelInvoke("ApplyUserBoughtGems");
		TotalGemsTxt.text = MyPlayerData.Gems.ToString();
		LCScreen.GetComponent<AudioSource>().PlayOneShot(Kaching,MyGameData.FXVolume);
	}

	/// <summary>
	/// Hides the bonus button at once so the video cannot be started twice. The reward itself
	/// follows half a second later in DelayReward.
	/// </summary>
	void HandleOnRewardVideoFinished ()
	{
		MyTools.Log("Successfully watched the video! Rewarding gems!");
		//Just in case if something went wrong!
		if(LCClickMeBonus.activeSelf)
		{
			LCClickMeBonus.SetActive(false);
		}

		Invoke("DelayReward",0.5f);
	}

	/// <summary>
	/// Plays the bonus image animation and sound, adds 500 gems and shows the new total right away.
	/// </summary>
	void DelayReward()
	{
		CancelInvoke("DelayReward");
		if(!LCClickBonusImage.activeSelf)
		{
			LCClickBonusImage.SetActive(true);
		}
		LCClickBonusImage.GetComponent<Animation>().Play();
		LCScreen.GetComponent<AudioSource>().loop=false;
		LCScreen.GetComponent<AudioSource>().PlayOneShot(Kaching,MyGameData.FXVolume);
		MyPlayerData.Gems+=500;
		MyGameData.Tries=0;//Rewarding player with video resets the ad tries counter!
		TotalGemsTxt.text=MyPlayerData.Gems.ToString();
	}

	void HandleOnHitEvent (GameObject Owner,GameObject Guest)
	{
		// Reacts only to hits whose Guest is the player's shield. The shield blinks every 0.1 s
		// from 0.1 s on and is removed after 2 s.
		if(Guest==PlayerShield)
		{
			MyTools.Log("Blinking Player Shield!");
			PlayerShield.GetComponent<AudioSource>().PlayOneShot(PlayerShield.GetComponent<AudioSource>().clip,MyGameData.FXVolume);
			InvokeRepeating("PlayerShieldBlink",0.1f,0.1f);
			Invoke("DestroyPlayerShield",2);
		}
	}

	/// <summary>
	/// Keeps the material's RGB and sets only its alpha to 1 (shown) or 0 (hidden), recording the
	/// choice in Blink.
	/// </summary>
	void BlinkShield(bool status)
	{
		if(status==true)
		{
			PlayerShield.GetComponent<Renderer>().material.color = new Color(PlayerShield.GetComponent<Renderer>().material.color.r,PlayerShield.GetComponent<Renderer>().material.color.g,PlayerShield.GetComponent<Renderer>().material.color.b,1);
			Blink=true;
		}
		else
		{
			PlayerShield.GetComponent<Renderer>().material.color = new Color(PlayerShield.GetComponent<Renderer>().material.color.r,PlayerShield.GetComponent<Renderer>().material.color.g,PlayerShield.GetComponent<Renderer>().material.color.b,0);
			Blink=false;
		}
	}

	/// <summary>
	/// Toggles the shield on each repeat only while MyPlayerData.ShieldBlinking is true.
	/// DestroyPlayerShield clears that flag, so the next tick cancels the repeat.
	/// </summary>
	void PlayerShieldBlink()
	{
		if(MyPlayerData.ShieldBlinking==true)
		{
			BlinkShield(!Blink);
		}
		else
		{
			CancelInvoke("PlayerShieldBlink");
		}
	}
	
	/// <summary>
	/// Runs 2 s after the hit. It clears both shield flags, hides the shield and raises the
	/// game-continue event.
	/// </summary>
	void DestroyPlayerShield()
	{
		MyTools.Log("Destroying Shield!");
		CancelInvoke("DestroyPlayerShield");
		MyPlayerData.ShieldBlinking=false;
		MyPlayerData.HaveShield=false;
		if(PlayerShield.activeSelf)
		{
			PlayerShield.SetActive(false);
		}
		MyEventManager.TriggerGameContinue();
	}

	/// <summary>
	/// Values of 1000 or more are power-up codes, and only 1000 (shield) acts. Smaller values are
	/// multiplied by MineCount and added to both Score and Gems. For example, value 1 with 3 mines
	/// adds 3 to each, so Gems − Score remains the total from before this level.
	/// </summary>
	void HandleOnPlayerCollect (int value)
	{
		if(value>=1000)
		{
			//Shield Enabled
			switch (value) 
			{
			case 1000:
				MyPlayerData.HaveShield=true;
				PlayerShield.SetActive(true);
				break;
			default:
				break;
			}
		}
		else
		{
			MyPlayerData.Score+=value*MineCount;
			MyPlayerData.Gems+=value*MineCount;
		}
	}

	void HandleOnGameOver ()
	{
		// The Playing check makes a second game-over event do nothing once the run has ended.
		if(Playing==true)
		{
			Playing=false;
			// Stops the countdown, the gem spawn chain and any pending shield spawn, so nothing
			// new appears behind the panel.
			CancelInvoke("Timer");
			CancelInvoke("SpawnGem");
			CancelInvoke("SpawnShield");

			if (GetComponent<AudioSource>().isPlaying==true)
			{
				GetComponent<AudioSource>().Stop();
			}

			if(Bubble.activeSelf)
			{
				Bubble.SetActive(false);//Temporarly disable the Bubble too!
			}
			if(!BubblePop.activeSelf)
			{
				BubblePop.SetActive(true);
			}
			Playing=false;

			// A bonus level has no countdown, so game over is its normal end and shows the
			// completion panel. Other levels show the failed panel. Both appear after 0.5 s.
			if(MyGameData.isBonusLevel==true)
			{
				Invoke("ShowLCScreen",0.5f);
			}
			else
			{
				Invoke("ShowTryAgain",0.5f);
			}
		}
	}

	/// <summary>
	/// Shows the panel titled LEVEL FAILED!, with collected set to 0 and the total set to the gem
	/// count from before the level. It then starts the slide up and the fade, which FixedUpdate
	/// carries out.
	/// </summary>
	void ShowTryAgain()
	{
		CancelInvoke("ShowTryAgain");
		if(!LCScreen.activeSelf)
		{
			LCScreen.SetActive(true);
		}
		if(!ResetButton.activeSelf)
		{
			//Try Again Button
			ResetButton.SetActive(true);
		}
		if(LCBonusLine.activeSelf)
		{
			LCBonusLine.SetActive(false);
		}
		if(LCClickMeBonus.activeSelf)
		{
			LCClickMeBonus.SetActive(false);
		}
		LCSTitleTxt.text="LEVEL FAILED!";
		GemCollectedTxt.text="0";
		TotalGemsTxt.text=(MyPlayerData.Gems-MyPlayerData.Score).ToString();
		LCSMovingUp=true;
		LCSMoving=true;
		Fading=true;
	}

	/// <summary>
	/// Builds the bonus grid. A temporary gem is created only to measure its size and is then
	/// destroyed.
	/// </summary>
	void CreateBonusLevel()
	{
		GameObject gemobj=Instantiate(Resources.Load("Gem"))as GameObject;
		Vector2 gemsize=gemobj.GetComponentInChildren<Renderer>().bounds.size;
		Destroy(gemobj);

		//Calculate the number of gems can fit in screen
		float startY=gemsize.y*8.5f;
		// Columns x = 0..7 run from −3.5 to +3.5 gem widths, and rows y = 0..17 run from −8.5 to
		// +8.5 gem heights, so the grid is centred on the origin where Start moves the bubble.
		float startX=gemsize.x*3.5f;
		startX=-startX;
		float tmpStart=-startY;
		int xmax=7;
		int ymax=17;
		for(int x=0;x<=xmax;x++)
		{
			// Cells within one gem size of the origin are skipped, leaving room around the bubble.
			// Spawned gems have their Animator disabled so the grid stays still.
			if(Vector2.Distance(new Vector2(startX,tmpStart),Vector2.zero)>gemsize.x)
			{
				//spawn gem
				gemobj=Instantiate(Resources.Load("Gem"))as GameObject;
				gemobj.transform.parent=GemContainer.transform;
				gemobj.transform.position=new Vector2(startX,tmpStart);
				gemobj.GetComponentInChildren<Animator>().enabled=false;
			}
			
			for(int y=0;y<=ymax;y++)
			{
				// The bottom cell of the column is the gem spawned above.
				if(y>0 && Vector2.Distance(new Vector2(startX,tmpStart),Vector2.zero)>gemsize.y)
				{
					gemobj=Instantiate(Resources.Load("Gem"))as GameObject;
					gemobj.transform.parent=GemContainer.transform;
					gemobj.transform.position=new Vector2(startX,tmpStart);
					gemobj.GetComponentInChildren<Animator>().enabled=false;
				}
				tmpStart+=gemsize.y;
				GemCount++;
			}
			startX+=gemsize.x;
			tmpStart=-startY;
			GemCount++;
		}

		// Integer Random.Range excludes the maximum, so with GemCount 152 this gives 5..146. The
		// loop marks the gem at that index, in child order, as SecretEnemy. If the index is past
		// the last gem, no gem is marked.
		int EnemyStart=Random.Range(5,GemCount-5);
		int tmpCount=0;

		foreach(DGGemsScript script in GemContainer.GetComponentsInChildren<DGGemsScript>())
		{
			//Check if its ok to place an enemy!
			if(tmpCount>=EnemyStart)//Placing enemy at a random gem position
			{
				script.SecretEnemy=true;
				break;
			}
			tmpCount++;
		}

	}

	// Use this for initialization
	void Start () 
	{
		// The settings screen goes under GameUI as its last sibling, so it draws above the other
		// UI. It stays hidden until ShowSettingsPressed.
		SettingScreen=Instantiate(Resources.Load("SettingsScreen"))as GameObject;
		SettingScreen.transform.SetParent(GameUI.transform,false);
		SettingScreen.transform.SetAsLastSibling();
		SettingScreen.SetActive(false);
		
		// Store prices are filled in only when IAB is initialised, and the store is hidden either
		// way. Labels 1–3 show the prices of IAB items 2–4.
		if(DORVANEX.iMyIAB.isInitialized)
		{
			StoreScreen.transform.SetAsLastSibling();
			Item1Price.text = DORVANEX.iMyIAB.Item2.Price;
			Item2Price.text = DORVANEX.iMyIAB.Item3.Price;
			Item3Price.text = DORVANEX.iMyIAB.Item4.Price;
		}
		else
		{
			MyTools.Log("MyIAB has an Error! Maybe display an error message!");
		}
		StoreScreen.SetActive(false);

		MessageScreen=Instantiate(Resources.Load("UniversalMsgScreen"))as GameObject;
		MessageScreen.transform.SetParent(GameUI.transform,false);
		MessageScreen.transform.SetAsLastSibling();
		MessageScreen.SetActive(false);

		// Stays false until Update sees that one second has passed since play began.
		MyGameData.UserSpecialAllowed = false;
		YMax=MyGameData.UnityYMax*0.8f;
		XMax=MyGameData.UnityXMax*0.8f;
		Playing=false;
		Paused=false;
		Fading=false;
		AskedAlready=false;
		// Score is per level, while Gems persists, which is why Gems − Score gives the total from
		// before the level.
		MyPlayerData.Score=0;

		if(MyPlayerData.MaxLevel<=0)
		{
			MyPlayerData.MaxLevel=1;
		}

		// A level that is a multiple of 11 (11, 22, 33 ...) plays as a bonus level once. Timer
		// does not raise MaxLevel after a bonus level, and BonusLevelNum already holds that
		// number, so the next load of level 22 plays it as a normal level.
		if(MyPlayerData.MaxLevel%11==0 && MyGameData.BonusLevelNum!=MyPlayerData.MaxLevel)
		{
			MyGameData.BonusLevelNum=MyPlayerData.MaxLevel;
			MyGameData.isBonusLevel=true;
		}
		else
		{
			MyGameData.isBonusLevel=false;
		}

		MyTools.Log("Loading Level Config according to Player Max Level");
		// Countdown length in seconds for normal levels.
		TimeLeft=25;

		// Mine count and background colour step up by level band. From level 101 on, speed
		// follows a formula instead. For example, level 120 gives 0.5+20*0.1 = 2.5.
		if(MyPlayerData.MaxLevel>=1 && MyPlayerData.MaxLevel<=10)//10
		{
			MineCount=1;
			BGColor=new Color32(69,114,138,255);
		}
		else if(MyPlayerData.MaxLevel>=11 && MyPlayerData.MaxLevel<=30)//30
		{
			MineCount=2;
			BGColor=new Color32(46,115,63,255);
		}
		else if(MyPlayerData.MaxLevel>=31 && MyPlayerData.MaxLevel<=50)//50
		{
			MineCount=3;
			BGColor=new Color32(115,35,35,255);
		}
		else if(MyPlayerData.MaxLevel>=51 && MyPlayerData.MaxLevel<=70)//70
		{
			MineCount=4;
			BGColor=new Color32(255,150,100,255);
		}
		else if(MyPlayerData.MaxLevel>=71 && MyPlayerData.MaxLevel<=100)//100
		{
			MineCount=5;
			BGColor=new Color32(175,150,255,255);
		}
		else if(MyPlayerData.MaxLevel>=101 && MyPlayerData.MaxLevel<=150)//150
		{
			MineCount=6;
			BGColor=new Color32(255,150,175,255);
			DGMineScript.Speed=0.5f+((MyPlayerData.MaxLevel-100)*0.1f);
		}
		else if(MyPlayerData.MaxLevel>=151 && MyPlayerData.MaxLevel<=200)//200
		{
			MineCount=7;
			BGColor=new Color32(255,230,100,255);
			DGMineScript.Speed=0.5f+((MyPlayerData.MaxLevel-150)*0.09f);
		}
		else if(MyPlayerData.MaxLevel>=201 && MyPlayerData.MaxLevel<=250)//250
		{
			MineCount=8;
			BGColor=new Color32(145,255,80,255);
			DGMineScript.Speed=0.5f+((MyPlayerData.MaxLevel-200)*0.07f);
		}
		else if(MyPlayerData.MaxLevel>=251 && MyPlayerData.MaxLevel<=300)//300
		{
			MineCount=9;
			BGColor=new Color32(60,255,230,255);
			DGMineScript.Speed=0.5f+((MyPlayerData.MaxLevel-250)*0.05f);
		}
		else if(MyPlayerData.MaxLevel>=301)
		{
			// Levels of 301 and above use all ten mine slots. For example, level 350 gives speed
			// 0.5 + 50 × 0.02 = 1.5.
			MineCount=MaxMineCount;
			BGColor=new Color32(255,255,255,255);
			DGMineScript.Speed=0.5f+((MyPlayerData.MaxLevel-300)*0.02f);
		}

		//Dynamic Speed
		switch(MyPlayerData.MaxLevel)
		{
		// Levels 1–100 replace the band's speed with a value from this per-level table. For levels
		// above 100 the default branch only logs, so the formula speed set above is kept.
		case 0:
		case 1:
				DGMineScript.Speed=2.5f;
				break;
			case 2:
				DGMineScript.Speed=3.0f;
				break;
			case 3:
				DGMineScript.Speed=4.5f;
				break;
			case 4:
				DGMineScript.Speed=5.0f;
				break;
			case 5:
				DGMineScript.Speed=5.5f;
				break;
			case 6:
				DGMineScript.Speed=6.0f;
				break;
			case 7:
				DGMineScript.Speed=6.5f;
				break;
			case 8:
				DGMineScript.Speed=7.0f;
				break;
			case 9:
				DGMineScript.Speed=7.5f;
				break;
			case 10:
				DGMineScript.Speed=8.0f;
				break;
			case 11:
				DGMineScript.Speed=2f;
				break;
			case 12:
				DGMineScript.Speed=3f;
				break;
			case 13:
				DGMineScript.Speed=3.5f;
				break;
			case 14:
				DGMineScript.Speed=4f;
				break;
			case 15:
				DGMineScript.Speed=4.2f;
				break;
			case 16:
				DGMineScript.Speed=4.5f;
				break;
			case 17:
				DGMineScript.Speed=4.7f;
				break;
			case 18:
				DGMineScript.Speed=5.0f;
				break;
			case 19:
				DGMineScript.Speed=5.2f;
				break;
			case 20:
				DGMineScript.Speed=5.5f;
				break;
			case 21:
				DGMineScript.Speed=5.7f;
				break;
			case 22:
				DGMineScript.Speed=6.0f;
				break;
			case 23:
				DGMineScript.Speed=6.2f;
				break;
			case 24:
				DGMineScript.Speed=6.5f;
				break;
			case 25:
				DGMineScript.Speed=6.7f;
				break;
			case 26:
				DGMineScript.Speed=7.0f;
				break;
			case 27:
				DGMineScript.Speed=7.2f;
				break;
			case 28:
				DGMineScript.Speed=7.5f;
				break;
			case 29:
				DGMineScript.Speed=7.7f;
				break;
			case 30:
				DGMineScript.Speed=8.0f;
				break;
			case 31:
				DGMineScript.Speed=2f;
				break;
			case 32:
				DGMineScript.Speed=2.4f;
				break;
			case 33:
				DGMineScript.Speed=2.6f;
				break;
			case 34:
				DGMineScript.Speed=2.8f;
				break;
			case 35:
				DGMineScript.Speed=3.0f;
				break;
			case 36:
				DGMineScript.Speed=3.2f;
				break;
			case 37:
				DGMineScript.Speed=3.4f;
				break;
			case 38:
				DGMineScript.Speed=3.6f;
				break;
			case 39:
				DGMineScript.Speed=3.8f;
				break;
			case 40:
				DGMineScript.Speed=4.0f;
				break;
			case 41:
				DGMineScript.Speed=4.2f;
				break;
			case 42:
				DGMineScript.Speed=4.4f;
				break;
			case 43:
				DGMineScript.Speed=4.6f;
				break;
			case 44:
				DGMineScript.Speed=4.8f;
				break;
			case 45:
				DGMineScript.Speed=5.0f;
				break;
			case 46:
				DGMineScript.Speed=5.2f;
				break;
			case 47:
				DGMineScript.Speed=5.4f;
				break;
			case 48:
				DGMineScript.Speed=5.6f;
				break;
			case 49:
				DGMineScript.Speed=5.8f;
				break;
			case 50:
				DGMineScript.Speed=6f;
				break;
			case 51:
				DGMineScript.Speed=1f;
				break;
			case 52:
				DGMineScript.Speed=1.2f;
				break;
			case 53:
				DGMineScript.Speed=1.4f;
				break;
			case 54:
				DGMineScript.Speed=1.6f;
				break;
			case 55:
				DGMineScript.Speed=1.8f;
				break;
			case 56:
				DGMineScript.Speed=2.0f;
				break;
			case 57:
				DGMineScript.Speed=2.2f;
				break;
			case 58:
				DGMineScript.Speed=2.4f;
				break;
			case 59:
				DGMineScript.Speed=2.6f;
				break;
			case 60:
				DGMineScript.Speed=2.8f;
				break;
			case 61:
				DGMineScript.Speed=3.0f;
				break;
			case 62:
				DGMineScript.Speed=3.2f;
				break;
			case 63:
				DGMineScript.Speed=3.4f;
				break;
			case 64:
				DGMineScript.Speed=3.6f;
				break;
			case 65:
				DGMineScript.Speed=3.8f;
				break;
			case 66:
				DGMineScript.Speed=4.0f;
				break;
			case 67:
				DGMineScript.Speed=4.2f;
				break;
			case 68:
				DGMineScript.Speed=4.4f;
				break;
			case 69:
				DGMineScript.Speed=4.6f;
				break;
			case 70:
				DGMineScript.Speed=5.0f;
				break;
			case 71:
				DGMineScript.Speed=1.1f;
				break;
			case 72:
				DGMineScript.Speed=1.2f;
				break;
			case 73:
				DGMineScript.Speed=1.3f;
				break;
			case 74:
				DGMineScript.Speed=1.4f;
				break;
			case 75:
				DGMineScript.Speed=1.5f;
				break;
			case 76:
				DGMineScript.Speed=1.6f;
				break;
			case 77:
				DGMineScript.Speed=1.7f;
				break;
			case 78:
				DGMineScript.Speed=1.8f;
				break;
			case 79:
				DGMineScript.Speed=1.9f;
				break;
			case 80:
				DGMineScript.Speed=2.0f;
				break;
			case 81:
				DGMineScript.Speed=2.1f;
				break;
			case 82:
				DGMineScript.Speed=2.2f;
				break;
			case 83:
				DGMineScript.Speed=2.3f;
				break;
			case 84:
				DGMineScript.Speed=2.4f;
				break;
			case 85:
				DGMineScript.Speed=2.5f;
				break;
			case 86:
				DGMineScript.Speed=2.6f;
				break;
			case 87:
				DGMineScript.Speed=2.7f;
				break;
			case 88:
				DGMineScript.Speed=2.8f;
				break;
			case 89:
				DGMineScript.Speed=2.9f;
				break;
			case 90:
				DGMineScript.Speed=3.0f;
				break;
			case 91:
				DGMineScript.Speed=3.1f;
				break;
			case 92:
				DGMineScript.Speed=3.2f;
				break;
			case 93:
				DGMineScript.Speed=3.3f;
				break;
			case 94:
				DGMineScript.Speed=3.4f;
				break;
			case 95:
				DGMineScript.Speed=3.5f;
				break;
			case 96:
				DGMineScript.Speed=3.6f;
				break;
			case 97:
				DGMineScript.Speed=3.7f;
				break;
			case 98:
				DGMineScript.Speed=3.8f;
				break;
			case 99:
				DGMineScript.Speed=3.9f;
				break;
			case 100:
				DGMineScript.Speed=4f;
				break;
		default:
				MyTools.Log("Error loading configuration. Check Player Max Level");
				break;
		}

		if(MyGameData.isBonusLevel==false)
		{
			// Mines start frozen. Each spawns at a random x in [−2, 2] with y −3.5 and goes under
			// the scene object named Mines. The i < MaxMineCount test keeps the index inside the
			// array.
			DGMineScript.Moving=false;
			for(int i=0;i<MineCount && i<MaxMineCount;i++)
			{
				Mines[i]=Instantiate(Resources.Load("Mines"))as GameObject;
				Mines[i].transform.position=new Vector2(Random.Range(-2f,2f),-3.5f);
				Mines[i].transform.parent=GameObject.Find("Mines").transform;
			}

			// For example, this shows "Level 12 - 25secs.".
			TimerTxt.text="Level "+MyPlayerData.MaxLevel+" - "+ TimeLeft.ToString() +"secs.";
		}
		else // if bonus level
		{
			// Moves the bubble's parent to the origin, the centre that CreateBonusLevel leaves
			// empty.
			Bubble.transform.parent.transform.position=Vector2.zero;
			TimerTxt.text="- BONUS LEVEL! -";
			CreateBonusLevel();//BONUS LEVEL
		}

		// Applies the colour chosen for the level band, and resets the bubble, shield and buttons
		// to their pre-play state.
		Camera.main.backgroundColor=BGColor;
		if(!Bubble.activeSelf)
		{
			Bubble.SetActive(true);
		}
		if(BubblePop.activeSelf)
		{
			BubblePop.SetActive(false);
		}
		if(PlayerShield.activeSelf)
		{
			PlayerShield.SetActive(false);
		}
		if(!MainMenuButton.activeSelf)
		{
			MainMenuButton.SetActive(true);
		}
		if(!SettingsButton.activeSelf)
		{
			SettingsButton.SetActive(true);
		}
		if(ResetButton.activeSelf)
		{
			ResetButton.SetActive(false);
		}
		if(NextLevelButton.activeSelf)
		{
			NextLevelButton.SetActive(false);
		}

		// The wall tile stays inactive. Its height is read for SpawnGem first, since an inactive
		// renderer has empty bounds.
		WallTile=Instantiate(Resources.Load("Bubble Blue"))as GameObject;
		WallTile.transform.position=Vector2.zero;
		WallTile.transform.localScale=Vector3.one;
		WallTile.transform.localScale*=MyGameData.BWallScaler;
		WallTileHeight=WallTile.GetComponent<Renderer>().bounds.size.y;
		WallTile.SetActive(false);

		// Shows the gem multiplier, for example "x3" with three mines.
		MineMultiplierTxt.text="x"+MineCount.ToString();

		if(LCScreen.activeSelf)
		{
			LCScreen.SetActive(false);
		}
		LCSMoving=false;
		LCScreenAnimating=false;
	}

	/// <summary>
	/// Starts the count-up half a second after the panel has settled.
	/// </summary>
	void DelayAnimation()
	{
		CancelInvoke("DelayAnimation");
		LCScreenAnimating=true;
	}

	// Update is called once per frame
	void Update () 
	{
		//Timer starts as soon as the level starts playing (1sec after the level starts, player can tap anywhere) it doesn't matter if player's finger is still holding on the Main Menu.
		if(MyGameData.isTimerOn==true)
		{
			// Uses real time, so it is not affected by Time.timeScale. Once a second has passed it
			// allows extra input and stops checking.
			MyGameData.TimeElapsed=Time.realtimeSinceStartup-MyGameData.TimeStarted;
			if(MyGameData.TimeElapsed>=1)
			{
				MyGameData.UserSpecialAllowed=true;
				MyGameData.isTimerOn=false;
			}
		}

		// FixedUpdate moves the panel. This block only detects its arrival, snaps it into place
		// and sets the buttons.
		if(LCSMoving==true)
		{
			if(LCSMovingUp==true)
			{
				if(LCScreen.transform.localPosition.y>=ShownYPos)
				{
					//Finished moving screen up
					LCSMoving=false;
					//Makesure the screen is in the correct position!
					LCScreen.transform.localPosition=new Vector2(0,ShownYPos);

					// Shows the bonus-video button only when the ad service is available,
					// initialised and has a reward video ready.
					if(DORVANEX.iMyUnityAd.isAvailable() && DORVANEX.iMyUnityAd.isAdInitialized())
					{
						if(DORVANEX.iMyUnityAd.isRewardVideoReady())
						{
							if(!LCClickMeBonus.activeSelf)
							{
								LCClickMeBonus.SetActive(true);
							}
						}
						else
						{
							if(LCClickMeBonus.activeSelf)
							{
								LCClickMeBonus.SetActive(false);
							}
						}
					}

					//Clearing the screen to show all animations!
					if(MyPlayerData.Score!=0)//Starting the animation rolling!
					{
						// When gems were collected, the count-up starts after 0.5 s and adds the
						// completion bonus when it ends.
						Invoke("DelayAnimation",0.5f);
					}
					else
					{
						LCScreenAnimating=false;
						// With nothing collected there is no count-up, so a completed level gets
						// its bonus here.
						if(LCSTitleTxt.text=="LEVEL COMPLETED!")
						{
							LCBonusLine.SetActive(true);
							MyPlayerData.Gems+=BonusAmount*MineCount;
							TotalGemsTxt.text=MyPlayerData.Gems.ToString();
						}
					}

					// The count-up starts from 0 collected.
					TxtCounter=0;
					//Finished showing the MainMenu button!
					if(!MainMenuButton.activeSelf)
					{
						MainMenuButton.SetActive(true);
					}

					// The buttons depend on the title text set by ShowLCScreen or ShowTryAgain.
					// Changing those strings also means changing this check and the ones in the
					// count-up code.
					if(LCSTitleTxt.text=="LEVEL COMPLETED!")
					{
						if(!NextLevelButton.activeSelf)
						{
							NextLevelButton.SetActive(true);
						}
						if(ResetButton.activeSelf)
						{
							ResetButton.SetActive(false);
						}
					}
					else
					{
						if(!ResetButton.activeSelf)
						{
							ResetButton.SetActive(true);
						}
						if(NextLevelButton.activeSelf)
						{
							NextLevelButton.SetActive(false);
						}
					}


					//Finished showing the Next Level button if available!
					MyTools.Log("LCScreen is Showing Now!");
				}
			}
			else
			{
				// When the slide down ends, the panel is deactivated. FixedUpdate waits for that
				// before loading a scene.
				if(LCScreen.transform.localPosition.y<=HiddenYPos)
				{
					//Finished moving screen down
					LCSMoving=false;
					//Makesure the screen is in the correct position!
					LCScreen.transform.localPosition=new Vector2(0,HiddenYPos);
					//Hide the screen back
					if(LCScreen.activeSelf)
					{
						LCScreen.SetActive(false);
					}
					MyTools.Log("LCScreen is not showing anymore!");
				}
			}
		}

		if(LCScreenAnimating==true)
		{
			// Any touch ends the count-up at once. It shows the final numbers, stops the tick
			// sounds and, for a completed level, adds the bonus. Clearing LCScreenAnimating first
			// stops FixedUpdate from adding the bonus a second time.
			if(Input.touchCount>0)
			{
				MyTools.Log("User rushing animation! Finish it!");
				//Finish the animation right now
				LCScreenAnimating=false;
				GemCollectedTxt.text=MyPlayerData.Score.ToString();

				if (GemCollectedTxt.GetComponent<AudioSource>().isPlaying==true)
				{
					GemCollectedTxt.GetComponent<AudioSource>().Stop();
				}

				TotalGemsTxt.text=MyPlayerData.Gems.ToString();

				if (TotalGemsTxt.GetComponent<AudioSource>().isPlaying==true)
				{
					TotalGemsTxt.GetComponent<AudioSource>().Stop();
				}

				if(LCSTitleTxt.text=="LEVEL COMPLETED!")
				{
					if(!LCBonusLine.activeSelf)
					{
						LCBonusLine.SetActive(true);
					}
					MyPlayerData.Gems+=BonusAmount*MineCount;
					TotalGemsTxt.text=MyPlayerData.Gems.ToString();
					LCScreen.GetComponent<AudioSource>().loop=false;
					LCScreen.GetComponent<AudioSource>().PlayOneShot(Kaching,MyGameData.FXVolume);
				}

			}
		}
	}

	/// <summary>
	/// Runs the fade, the panel slide and the count-up, one step per fixed update, so their speeds
	/// are measured per physics step.
	/// </summary>
	void FixedUpdate()
	{
		if(Fading==true)
		{
			// At full black, the scene loads only once the panel is inactive. Fading is cleared,
			// so this happens once.
			if(Cover.alpha>=1)
			{
				MyTools.Log("Screen is fully faded now!");
				//At this stage, the screen if fully black
				if(!LCScreen.activeSelf)
				{
					Fading=false;
					MyTools.Log("Fully Faded now and LCScreen is hidden completely!");

					// An ad is tried once Tries reaches TriesBeforeAds, the network test passes
					// and ads are enabled. If ShowRandomFullAd succeeds, the load waits for
					// HandleOnFullAdClosed. In every other case the scene loads here.
					if(MyGameData.Tries>=MyGameData.TriesBeforeAds)
					{
						//Try to show Ads
						if(MyNetwork.NetworkTest()==true && MyGameData.GameHaveAds==true)
						{
							if(MyTools.ShowRandomFullAd()==true)
							{
								//Success call us later
								MyGameData.Tries=0;
							}
							else
							{
								//Use native way! Fail or No Network
								if(Select==1)
								{
									Application.LoadLevel("MainMenu");
								}
								if(Select==2)
								{
									Application.LoadLevel("DodgeGame");
								}
							}
						}
						else
						{
							//Use native way! Fail or No Network
							if(Select==1)
							{
								Application.LoadLevel("MainMenu");
							}
							if(Select==2)
							{
								Application.LoadLevel("DodgeGame");
							}
						}
					}
					else
					{
						//Use native way! Fail or No Network
						if(Select==1)
						{
							Application.LoadLevel("MainMenu");
						}
						if(Select==2)
						{
							Application.LoadLevel("DodgeGame");
						}
					}
				}
			}
			else
			{
				bool halfFadeReached=false;
				// The fade stops at 40% once the panel is up, leaving the panel readable. MainMenu
				// and Reset set Fading again, and with the panel moving down the fade goes on to
				// 1.
				if(Cover.alpha>=0.4f)//Blocks the touches when screen is faded half way and stop fading!
				{
					if(LCScreen.transform.localPosition.y>=ShownYPos && LCSMovingUp==true)
					{
						Fading=false;
						MyTools.Log("Half Fade reached!");
						halfFadeReached=true;
					}					
				}
				
				if(!halfFadeReached && Cover.alpha < 1)//Fades to black! Seconds
				{
					Cover.alpha+=MyGameData.FadeSpeed;
				}
			}
		}

		// Moves in world units while the panel is in motion. The count-up runs only after the
		// panel stops.
		if(LCSMoving==true)
		{
			if(LCSMovingUp==true)//Moves up
			{
				LCScreen.transform.position=new Vector2(0,LCScreen.transform.position.y+LCSMoveSpeed);
			}
			else//Moves down
			{
				LCScreen.transform.position=new Vector2(0,LCScreen.transform.position.y-LCSMoveSpeed);
			}
		}
		else
		{
			//Level Completion Score and Gems Animation
			if(LCScreenAnimating==true)
			{
				// The first phase counts the collected number up by 1 per step until it reaches
				// Score. TxtCounter then jumps to Gems − Score for the second phase. For example,
				// with Score 30 and Gems 130, collected counts 1..30, then the total counts
				// 100..130, and with 3 mines the bonus makes it 430.
				if(TxtCounter<MyPlayerData.Score && GemCollectedTxt.text!=MyPlayerData.Score.ToString())
				{
					if(GemCollectedTxt.GetComponent<AudioSource>().isPlaying==false)
					{
						GemCollectedTxt.GetComponent<AudioSource>().PlayOneShot(GemCollectedTxt.GetComponent<AudioSource>().clip,MyGameData.FXVolume);
					}
					TxtCounter++;
					GemCollectedTxt.text=TxtCounter.ToString();
					if(TxtCounter==MyPlayerData.Score)
					{
						TxtCounter=MyPlayerData.Gems-MyPlayerData.Score;

						if (GemCollectedTxt.GetComponent<AudioSource>().isPlaying==true)
						{
							GemCollectedTxt.GetComponent<AudioSource>().Stop();
						}
					}
				}
				else
				{
					// The second phase counts the total up to Gems. It then ends the count-up and,
					// for a completed level, shows the bonus line and adds BonusAmount ×
					// MineCount.
					if(TxtCounter<MyPlayerData.Gems)
					{
						if(TotalGemsTxt.text!=MyPlayerData.Gems.ToString())
						{
							if(TotalGemsTxt.GetComponent<AudioSource>().isPlaying==false)
							{
								TotalGemsTxt.GetComponent<AudioSource>().PlayOneShot(TotalGemsTxt.GetComponent<AudioSource>().clip,MyGameData.FXVolume);
							}
							TxtCounter++;
							TotalGemsTxt.text=TxtCounter.ToString();
							if(TxtCounter==MyPlayerData.Gems)
							{
								LCScreenAnimating=false;

								if (TotalGemsTxt.GetComponent<AudioSource>().isPlaying==true)
								{
									TotalGemsTxt.GetComponent<AudioSource>().Stop();
								}

								if(LCSTitleTxt.text=="LEVEL COMPLETED!")//Also add the bonus Text if level completed!
								{
									if(!LCBonusLine.activeSelf)
									{
										LCBonusLine.SetActive(true);
									}
									MyPlayerData.Gems+=BonusAmount*MineCount;
									TotalGemsTxt.text=MyPlayerData.Gems.ToString();
									LCScreen.GetComponent<AudioSource>().loop=false;
									LCScreen.GetComponent<AudioSource>().PlayOneShot(Kaching,MyGameData.FXVolume);
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Called every second from 1 s after play begins, on normal levels only.
	/// </summary>
	void Timer()
	{
		TimeLeft--;
		//Countdown is almost done, start ticking!
		if(TimeLeft==3)
		{
			//if audio isn't playing
			if(GetComponent<AudioSource>().isPlaying==false)
			{
				//play Tick Tock
				GetComponent<AudioSource>().clip=TickTock;
				GetComponent<AudioSource>().loop=true;
				GetComponent<AudioSource>().volume=MyGameData.FXVolume;
				GetComponent<AudioSource>().Play();
			}
		}

		TimerTxt.text="Level "+MyPlayerData.MaxLevel+" - "+ TimeLeft.ToString()+"secs.";
		if(TimeLeft<=0)
		{
			if (GetComponent<AudioSource>().isPlaying==true)
			{
				GetComponent<AudioSource>().Stop();
			}
			// Integer Random.Range excludes the maximum, so this picks 0 or 1 and chooses one of
			// the two level sounds.
			int rand=Random.Range(0,2);
			switch(rand)
			{
			case 0:
				GetComponent<AudioSource>().loop=false;
				GetComponent<AudioSource>().PlayOneShot(LevelSound1,MyGameData.FXVolume);
				break;
			case 1:
				GetComponent<AudioSource>().loop=false;
				GetComponent<AudioSource>().PlayOneShot(LevelSound2,MyGameData.FXVolume);
				break;
			default:
				GetComponent<AudioSource>().loop=false;
				GetComponent<AudioSource>().PlayOneShot(LevelSound1,MyGameData.FXVolume);
				break;
			}
			// Stops the countdown and spawning and ends the run before the result panel appears.
			MyEventManager.TriggerLevelComplete();
			CancelInvoke("Timer");
			CancelInvoke("SpawnGem");
			CancelInvoke("SpawnShield");
			Playing=false;
			TimerTxt.text="Level "+MyPlayerData.MaxLevel;

			//Save user progress!
			if(MyPlayerData.MaxLevel>MyPlayerData.BestScore)
			{
				MyPlayerData.BestScore=MyPlayerData.MaxLevel;
				if(MyNetwork.NetworkTest()==true) //Internet!
				{
					if(FB.IsLoggedIn)
					{
						MyTools.Log("Reporting Score to FaceBook!");
						DORVANEX.iMyFB.FBReportScore(MyPlayerData.BestScore);
					}
					if(Social.localUser.authenticated==false)
					{
						//Haven't Logged to Google Play! Ask user if he/she wishes to..
						if(AskedAlready==false)
						{
							AskedAlready=true;
							DORVANEX.iMyGooglePlay.Init();//Login!
						}
					}
					else
					{
						MyTools.Log("Reporting Score to Google Play!");
						DORVANEX.iMyGooglePlay.ReportScore(MyPlayerData.BestScore,"YOUR_LEADERBOARD_ID");
					}
				}
				else //No Internet!
				{
					//Set the flag to upload to everything the moment a user has network!
					MyPlayerData.GPScore=MyPlayerData.BestScore;
					MyPlayerData.GPNeedToSave=true;//All Kind of reports are needed to be sent so one flag (for bestscore) will do!
				}
			}

			// Bonus levels do not advance MaxLevel, so the same number replays as a normal level
			// (see the BonusLevelNum check in Start).
			if(!MyGameData.isBonusLevel)//increase level here when level is completed
			{
				MyPlayerData.MaxLevel++;
			}
			Invoke("ShowLCScreen",0.5f);
		}
	}

	/// <summary>
	/// Shows the panel titled LEVEL COMPLETED!. It sets collected to 0 and the total to the gem
	/// count from before the level, hides the reset, bonus-line and bonus-video elements, and
	/// starts the slide and the fade.
	/// </summary>
	void ShowLCScreen()
	{
		CancelInvoke("ShowLCScreen");
		if(!LCScreen.activeSelf)
		{
			LCScreen.SetActive(true);
		}
		//Hide the Try Again Button, if is visible (Yes this happens!)
		if(ResetButton.activeSelf)
		{
			ResetButton.SetActive(false);
		}
		if(LCBonusLine.activeSelf)
		{
			LCBonusLine.SetActive(false);
		}
		if(LCClickMeBonus.activeSelf)
		{
			LCClickMeBonus.SetActive(false);
		}
		LCSTitleTxt.text="LEVEL COMPLETED!";
		GemCollectedTxt.text="0";
		TotalGemsTxt.text=(MyPlayerData.Gems-MyPlayerData.Score).ToString();
		LCSMovingUp=true;
		LCSMoving=true;
		Fading=true;
	}

	public void PlayButtonPressed()
	{
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().PlayOneShot(ButtonClick,MyGameData.FXVolume);

		if(PlayButton.activeSelf)
		{
			PlayButton.SetActive(false);
		}
		if(MainMenuButton.activeSelf)
		{
			MainMenuButton.SetActive(false);
		}
		if(SettingsButton.activeSelf)
		{
			SettingsButton.SetActive(false);
		}

		// Bonus levels get no countdown or spawning, so they end only through game over.
		Playing=true;
		MyEventManager.TriggerGameMoving();
		MyEventManager.TriggerGameStart();
		if(!MyGameData.isBonusLevel)
		{
			InvokeRepeating("Timer",1.0f,1.0f);
		}
		if(!MyGameData.isBonusLevel)
		{
			// The first gem comes after 0.1–1.5 s, and SpawnGem then keeps rescheduling itself.
			// The shield is scheduled once, at a random time between 0 and 25 s.
			Invoke ("SpawnGem",UnityEngine.Random.Range(MinTimeSpawnGem,MaxTimeSpawnGem));
			Invoke ("SpawnShield",UnityEngine.Random.Range(0f,TimeLeft));
		}

		//Enable multi touches after the start timer ends (1sec)
		MyGameData.TimeStarted=Time.realtimeSinceStartup;
		MyGameData.isTimerOn=true;
	}

	public void MainMenu()
	{
		// Ignored while the store or the message screen is open, and while the count-up is
		// running.
		if(StoreScreen.activeSelf==false && MessageScreen.activeSelf==false)
		{
			if(SettingScreen.activeSelf)
			{
				MyEventManager.TriggerHideSettings();
			}
			//Don't allow multi touches when LCSMoving, or the buttons might be missing!
			if(LCScreenAnimating==false)
			{
				GetComponent<AudioSource>().loop = false;
				GetComponent<AudioSource>().PlayOneShot(ButtonClick,MyGameData.FXVolume);
				MyTools.Log("Fading to MainMenu!");
				Select=1;
				Fading=true;
				if(MainMenuButton.activeSelf)
				{
					MainMenuButton.SetActive(false);
				}
				if(SettingsButton.activeSelf)
				{
					SettingsButton.SetActive(false);
				}
				if(NextLevelButton.activeSelf)
				{
					NextLevelButton.SetActive(false);
				}
				// The exact comparison works because Update snaps the panel to ShownYPos on
				// arrival. During play the panel is inactive, so the fade runs straight to black
				// and the scene loads.
				if(LCScreen.transform.localPosition.y==ShownYPos)//Move it down as fast as possible!
				{
					LCSMovingUp=false;
					LCSMoving=true;
				}
			}
		}

	}

	public void ResetButtonPressed()
	{
		if(StoreScreen.activeSelf==false && MessageScreen.activeSelf==false)
		{
			if(SettingScreen.activeSelf)
			{
				MyEventManager.TriggerHideSettings();
			}
			//Don't allow multi touches when LCSMoving, or the buttons might be missing!
			if(LCScreenAnimating==false)
			{
				GetComponent<AudioSource>().loop = false;
				GetComponent<AudioSource>().PlayOneShot(ButtonClick,MyGameData.FXVolume);
				MyTools.Log("Restarting game!");
				// Same flow as MainMenu, except that it reloads this scene and increments Tries,
				// which FixedUpdate compares with TriesBeforeAds.
				Select=2;
				MyGameData.Tries++;
				MyTools.Log("Number of player tries : "+ MyGameData.Tries.ToString() + " (DodgeGame)");
				Fading=true;
				if(MainMenuButton.activeSelf)
				{
					MainMenuButton.SetActive(false);
				}
				if(SettingsButton.activeSelf)
				{
					SettingsButton.SetActive(false);
				}
				if(NextLevelButton.activeSelf)
				{
					NextLevelButton.SetActive(false);
				}
				if(LCScreen.transform.localPosition.y==ShownYPos)//Move it down as fast as possible!
				{
					LCSMovingUp=false;
					LCSMoving=true;
				}
			}
		}
	}

	public void LCClickBonusPressed()
	{
		MyTools.Log("Gem Clicked for bonus Rewards!");
		// Starts the reward video only while its button is visible, the ad service has a video
		// ready and none is showing. The reward comes through HandleOnRewardVideoFinished.
		if(LCClickMeBonus.activeSelf)
		{
			if(DORVANEX.iMyUnityAd.isAvailable() && DORVANEX.iMyUnityAd.isAdInitialized() && DORVANEX.iMyUnityAd.isRewardVideoReady() && !DORVANEX.iMyUnityAd.isShowing())
			{
				LCClickMeBonus.GetComponent<AudioSource>().loop = false;
				LCClickMeBonus.GetComponent<AudioSource>().PlayOneShot(LCClickMeBonus.GetComponent<AudioSource>().clip,MyGameData.FXVolume);
				//Show Video here!
				DORVANEX.iMyUnityAd.ShowRewardVideo();
			}
		}
		else
		{
			MyTools.Log("Error showing Ads or user already watched it!");
		}
	}

	public void ShowSettingsPressed()
	{
		// Opens the settings screen only when no other overlay is open, but the show-settings
		// event is raised either way.
		if(SettingScreen.activeSelf==false && MessageScreen.activeSelf==false && StoreScreen.activeSelf==false)
		{
			SettingScreen.SetActive(true);
		}
		MyEventManager.TriggerShowSettings();
	}

	void SpawnGem()
	{
		// Forms a chain: each call schedules the next after 0.1–1.5 s, until game over or the end
		// of the countdown cancels it.
		CancelInvoke ("SpawnGem");
		GameObject gemobj=Instantiate(Resources.Load("Gem"))as GameObject;
		// Y stays between −YMax and YMax minus the wall tile height, so gems do not appear in the
		// strip at the top.
		gemobj.transform.position=new Vector2(Random.Range(-XMax,XMax),UnityEngine.Random.Range(-YMax,YMax-WallTileHeight));
		gemobj.transform.parent=GemContainer.transform;
		Invoke ("SpawnGem",UnityEngine.Random.Range(MinTimeSpawnGem,MaxTimeSpawnGem));
	}

	void SpawnShield()
	{
		// Spawns only once per run, because it does not reschedule itself. The shield's own height
		// is taken off the top of its spawn range.
		CancelInvoke("SpawnShield");
		GameObject shield=Instantiate(Resources.Load("PowerUp-Shield"))as GameObject;
		shield.transform.position=new Vector2(Random.Range(-XMax,XMax),UnityEngine.Random.Range(-YMax,YMax-shield.GetComponentInChildren<Renderer>().bounds.size.y));
	}
}
