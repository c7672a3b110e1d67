// One test for each thing the game does, driven as a player does, through the host's scenes and commands.
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using OnePF;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
	/// <summary>
	/// Start opens on the splash scene. One second in, the splash alpha is mid-fade (0.3 to 0.8)
	/// and the network check has already passed. A held touch pins the alpha at 1 to two decimals,
	/// and sign-in completes meanwhile. Releasing resumes the fade, and 1.2 seconds more reaches
	/// the main menu with the cover fade running and billing initialized.
	/// </summary>
	[Fact]
	public void SplashFadesThenServicesStartAndMainMenuLoads()
	{
		Driver.Start();
		Assert.Equal("SplashScreen", Application.loadedLevelName);
		Driver.Do("wait 1");
		CanvasGroup splash = Driver.Find("Splash").GetComponent<CanvasGroup>();
		// The window 0.3 to 0.8 allows for frame timing while still proving the fade is neither at
		// its start nor finished.
		Assert.InRange(splash.alpha, 0.3f, 0.8f);
		Assert.True(MyNetwork.NetworkTested && MyNetwork.isNetworkAvailable);

		Driver.Do("touch 0 0");
		// The assertion compares to two decimal places, so a held touch must stop the fade at full
		// alpha, not merely slow it.
		Assert.Equal(1f, splash.alpha, 2);
		Assert.True(Social.localUser.authenticated);
		Driver.Do("release", "wait 1");
		// The upper bound of 0.99 proves the fade started again after release instead of staying
		// frozen at 1.
		Assert.InRange(splash.alpha, 0.2f, 0.99f);
		Driver.Do("wait 1.2");

		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(FadeCoverScript.Fading);
		Assert.True(Social.localUser.authenticated);
		Assert.True(DORVANEX.iMyIAB.isInitialized);
	}

	/// <summary>
	/// The title x is sampled 400 times at 0.1 second steps, 40 seconds in all, by which point the
	/// bubble parent must hold exactly 75 children.
	/// </summary>
	[Fact]
	public void BubblesRiseUpTo75AndPopWhenTouchedWhileTitlesSlide()
	{
		Driver.ToMainMenu();
		GameObject title = Driver.Find("Title 1");
		// Both extremes start at 0, so the two range checks below prove the title travels to
		// roughly -1.3 and +1.3, on both sides of the centre.
		float min = 0, max = 0;
		for (int i = 0; i < 400; i++)
		{
			Driver.Do("wait 0.1");
			min = System.Math.Min(min, title.transform.position.x);
			max = System.Math.Max(max, title.transform.position.x);
		}
		Assert.Equal(75, Driver.Find("Bubbles").transform.childCount);
		Assert.InRange(min, -1.4f, -1.2f);
		Assert.InRange(max, 1.2f, 1.4f);

		// A bubble between y 0 and 3 is on screen with room left to rise; First throws if no
		// bubble qualifies, which fails the test.
		GameObject bubble = Driver.Find("Bubbles").GetComponentsInChildren<BubbleScript>().Select(b => b.gameObject).First(b => b.transform.position.y > 0 && b.transform.position.y < 3);
		float y = bubble.transform.position.y;
		Driver.Do("wait 0.2");
		Assert.True(bubble.transform.position.y > y);

		// Driver.Touch builds the touch command from the bubble's own position, so the touch lands
		// on it; a popped bubble is moved below y -5.
		Driver.Do(Driver.Touch(bubble.transform.position), "release");
		Assert.True(bubble.transform.position.y < -5);
	}

	/// <summary>
	/// Touching the start bubble at (0, -1.5) keeps the main menu up for the first second while the
	/// cover is half faded, with no ad yet. After 1.2 seconds more, exactly one ad has shown and
	/// the tutorial is open.
	/// </summary>
	[Fact]
	public void StartBubbleFadesShowsAnAdThenANewSaveGetsTheTutorial()
	{
		Driver.ToMainMenu();
		MyPlayerData.Gems = 40;
		Driver.Do("touch 0 -1.5", "release", "wait 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.InRange(Driver.Find("Cover").GetComponent<CanvasGroup>().alpha, 0.3f, 0.7f);
		// Both ad counters are summed, so the check holds whichever of the two networks serves the
		// ad.
		Assert.Equal(0, InterstitialAd.ShowCount + Advertisement.ShowCount);

		Driver.Do("wait 1.2");
		Assert.Equal(1, InterstitialAd.ShowCount + Advertisement.ShowCount);
		Assert.Equal("Tutorial", Application.loadedLevelName);
		// Gems reads 0 here even though it was set to 40 before the start bubble was touched.
		Assert.Equal(0, MyPlayerData.Gems);
	}

	/// <summary>
	/// The tutorial is walked message by message, each step checked by what it lets the player do.
	/// It is then reopened from the settings Info button, and Play leaves it for the dodge game.
	/// </summary>
	[Fact]
	public void TutorialWalksItsStepsAndAgainFromTheSettings()
	{
		Driver.ToMainMenu();
		Driver.Do("touch 0 -1.5", "release", "wait 2.5");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.True(Driver.Find("Message 1") != null);

		Driver.Do("click Next", "wait 3.1");
		Assert.True(Driver.Find("Message 2") != null);
		GameObject player = Driver.Find("Player Bubble");
		Renderer wall = Driver.Find("Right Wall").renderer;
		// The limit is the wall's left edge less the player's half width: a wall centred at 3 with
		// extents 0.5 and a player extent of 0.25 gives 2.25. Touches out to x 4 must stop the
		// player centre there.
		float limit = wall.bounds.center.x - wall.bounds.extents.x - Driver.Player.renderer.bounds.extents.x;
		Driver.Do("touch -2 -3", "touch 0 -3", "touch 2 -3", "touch 4 -3");
		Assert.Equal(limit, player.transform.position.x, 2);
		Driver.Do("release");

		Driver.Do("click Next", "click Next");
		Assert.True(Driver.Find("Message 4") != null);
		// The Player's first child is taken as the shield; sampling activeSelf at 0.1 seconds and
		// again 5 seconds later proves step 4 toggles it on its own.
		GameObject shield = Driver.Find("Player").transform.GetChild(0).gameObject;
		Driver.Do("wait 0.1");
		bool shown = shield.activeSelf;
		Driver.Do("wait 5");
		Assert.NotEqual(shown, shield.activeSelf);

		Driver.Do("click Next", "wait 3.1");
		Assert.True(Driver.Find("Message 5") != null);
		shown = shield.activeSelf;
		// Two taps at (1, 1) must flip the shield from its state at the start of step 5.
		Driver.Do("touch 1 1", "release", "touch 1 1", "release");
		Assert.NotEqual(shown, shield.activeSelf);
		// After a 1.1 second pause, a tap followed by the four-number touch command must bring the
		// shield back to the state saved before the taps.
		Driver.Do("wait 1.1", "touch 1 1", "touch 1 1 -1 -1", "release");
		Assert.Equal(shown, shield.activeSelf);

		Driver.Do("click Next");
		Assert.True(Driver.Find("Message 6") != null);
		Driver.Do("click Main Menu", "wait 2.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);

		// Info reopens the tutorial at message 1, and Play on message 2 goes straight to the dodge
		// game without walking the remaining steps.
		Driver.Do("click Settings", "wait 1", "click Info", "wait 0.1");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.True(Driver.Find("Message 1") != null);
		Driver.Do("click Next");
		Assert.True(Driver.Find("Message 2") != null);
		Driver.Do("click Play", "wait 2.1");
		Assert.Equal("DodgeGame", Application.loadedLevelName);
	}

	/// <summary>
	/// One press of + takes the picker to level 1 before the start bubble loads it. The test covers
	/// level setup, clamping against the wall, gem blinking and expiry, collection, the 25 second
	/// finish and the result screen.
	/// </summary>
	[Fact]
	public void ALevelIsSetFromTheSaveAndCompletedAfter25Seconds()
	{
		Driver.ToMainMenu();
		Driver.Do("click +", "touch 0 -1.5", "release", "wait 2.5");
		Assert.Equal("Level 1 - 25secs.", Driver.Text("Timer"));
		Assert.Equal(1, Driver.Find("Mines").transform.childCount);
		Assert.Equal(2.5f, DGMineScript.Speed);
		// The background is compared as a Color32 of 69, 114, 138 converted to Color, so the check
		// matches byte values rather than float literals.
		Assert.Equal((Color)new Color32(69, 114, 138, 255), Camera.main.backgroundColor);

		Driver.Do("click Play", "touch -2 -3", "touch 2 -3", "touch 4 -3", "release");
		Renderer wall = Driver.Find("Right Wall").renderer;
		// After the touches out to x 4, the player's right edge must sit flush with the wall's
		// left edge, to two decimals.
		Assert.Equal(wall.bounds.center.x - wall.bounds.extents.x, Driver.Player.renderer.bounds.center.x + Driver.Player.renderer.bounds.extents.x, 2);
		// The first gem exists 1.5 seconds into the round, is still there 2.8 seconds later, and
		// blinks its Shadow between two 0.1 second samples. A further 2.1 seconds later, 6.4
		// seconds from its first sighting, it is gone.
		Driver.Survive(1.5f);
		DGGemsScript gem = Object.FindObjectsOfType<DGGemsScript>()[0];
		Driver.Survive(2.8f);
		Assert.True(gem != null);
		Driver.Do("wait 0.1");
		bool shadow = gem.Shadow.activeSelf;
		Driver.Do("wait 0.1");
		Assert.NotEqual(shadow, gem.Shadow.activeSelf);
		Driver.Survive(2.1f);
		Assert.True(gem == null);

		gem = Object.FindObjectsOfType<DGGemsScript>().Last();
		Driver.MovePlayer(gem.transform.position);
		Assert.True(MyPlayerData.Score > 0);
		// Gems equals Score only if each gem collected during the round is added to Gems as it is
		// picked up.
		Assert.Equal(MyPlayerData.Score, MyPlayerData.Gems);
		// The survived time totals 1.5 + 2.8 + 0.1 + 0.1 + 2.1 + 20 = 26.6 seconds, past the 25
		// second limit. The timer then drops its seconds suffix, MaxLevel advances to 2 and
		// BestScore records level 1.
		Driver.Survive(20);
		Assert.Equal("Level 1", Driver.Text("Timer"));
		int score = MyPlayerData.Score;
		Assert.Equal(2, MyPlayerData.MaxLevel);
		Assert.Equal(1, MyPlayerData.BestScore);

		Driver.Do("wait 3");
		Assert.Equal("LEVEL COMPLETED!", Driver.Text("Result Title"));
		Assert.Equal(score.ToString(), Driver.Text("Gems Collected"));
		// The total is the round's gems plus a 100 gem completion bonus: a score of 3 shows "103".
		Assert.Equal((score + 100).ToString(), Driver.Text("Total Gems"));
		Assert.Equal(score + 100, MyPlayerData.Gems);
		Assert.True(Driver.Find("Bonus Line") != null);

		Driver.Do("click Next Level", "wait 3");
		Assert.Equal("Level 2 - 25secs.", Driver.Text("Timer"));
	}

	/// <summary>
	/// Five failures in a row at level 3 check the result screen's counting, the retry counter and
	/// how often ads appear.
	/// </summary>
	[Fact]
	public void AMineOnThePlayerFailsTheLevelAndTryAgainReplaysIt()
	{
		Driver.ToDodgeGame(3);
		MyPlayerData.Gems = 70;
		for (int tries = 1; tries <= 5; tries++)
		{
			Driver.Do("click Play", "wait 0.5");
			Driver.MeetMine(0.4f);
			Assert.False(DodgeGame.Playing);
			Driver.Do("wait 0.6");
			Assert.Equal("LEVEL FAILED!", Driver.Text("Result Title"));
			// At 0.6 seconds the total still shows Gems minus this round's Score, and it has
			// counted up to Gems 1.5 seconds later. With 72 gems and a score of 2, it shows "70"
			// then "72".
			Assert.Equal((MyPlayerData.Gems - MyPlayerData.Score).ToString(), Driver.Text("Total Gems"));
			Driver.Do("wait 1.5");
			Assert.Equal(MyPlayerData.Gems.ToString(), Driver.Text("Total Gems"));
			// The total ad count is exactly one at each of the five result screens.
			Assert.Equal(0, InterstitialAd.ShowCount + Advertisement.ShowCount - 1);

			Driver.Do("click Try Again", "wait 3");
			Assert.Equal("Level 3 - 25secs.", Driver.Text("Timer"));
			// Tries reads 1 to 4 after the first four retries and returns to 0 on the fifth.
			Assert.Equal(tries == 5 ? 0 : tries, MyGameData.Tries);
		}
		// The second ad appears only with that fifth retry, when Tries goes back to 0.
		Assert.Equal(2, InterstitialAd.ShowCount + Advertisement.ShowCount);
	}

	/// <summary>
	/// Level 11 is a bonus grid: no mines, more than 100 gems, exactly one of them the secret
	/// enemy, and none within 0.5 of the origin where the player starts.
	/// </summary>
	[Fact]
	public void EveryEleventhLevelIsABonusGridThenTheNormalLevel()
	{
		Driver.ToDodgeGame(11);
		Assert.Equal("- BONUS LEVEL! -", Driver.Text("Timer"));
		Assert.Equal(0, Driver.Find("Mines").transform.childCount);
		DGGemsScript[] gems = Object.FindObjectsOfType<DGGemsScript>();
		Assert.True(gems.Length > 100);
		Assert.Single(gems, g => g.SecretEnemy);
		Assert.All(gems, g => Assert.True(Vector2.Distance(g.transform.position, Vector2.zero) > 0.5f));

		Driver.Do("click Play", "wait 4");
		// Four seconds after Play, every gem still exists and has its Animator switched off.
		Assert.All(gems, g => Assert.True(g != null && !g.GetComponent<Animator>().enabled));
		Vector2 enemy = gems.Single(g => g.SecretEnemy).transform.position;
		// The chosen gem lies more than 2 from both the enemy and the origin, so moving there
		// collects it without meeting the enemy; First throws if none does.
		DGGemsScript far = gems.First(g => Vector2.Distance(g.transform.position, enemy) > 2 && Vector2.Distance(g.transform.position, Vector2.zero) > 2);
		Driver.MovePlayer(far.transform.position);
		int collected = MyPlayerData.Gems;
		Assert.True(collected > 0);
		Assert.True(DodgeGame.Playing);

		Driver.MovePlayer(enemy);
		// Meeting the enemy ends play, yet the result is a completion worth Score plus a 200 gem
		// bonus. MaxLevel stays 11, so the next round replays level 11 as a normal level with 2
		// mines.
		Assert.False(DodgeGame.Playing);
		Driver.Do("wait 5");
		Assert.Equal("LEVEL COMPLETED!", Driver.Text("Result Title"));
		Assert.Equal(MyPlayerData.Score + 200, MyPlayerData.Gems);
		Assert.Equal(11, MyPlayerData.MaxLevel);

		Driver.Do("click Next Level", "wait 3");
		Assert.Equal("Level 11 - 25secs.", Driver.Text("Timer"));
		Assert.Equal(2, Driver.Find("Mines").transform.childCount);
	}

	/// <summary>
	/// The 2500 gems pay exactly for Slow. The loop polls up to 250 times 0.1 seconds, about 25
	/// seconds of play, until the shield power-up appears.
	/// </summary>
	[Fact]
	public void TheShieldPowerUpTakesOneMineThenBlinksAway()
	{
		Driver.ToDodgeGame(1);
		MyPlayerData.Gems = 2500;
		Driver.Do("click Slow", "click Play");
		GameObject powerUp = null;
		for (int i = 0; i < 250 && powerUp == null; i++)
		{
			Driver.Survive(0.1f);
			powerUp = Driver.Find("PowerUp-Shield(Clone)");
		}
		// The power-up's first child is the spot the player must reach to collect it.
		Driver.MovePlayer(powerUp.transform.GetChild(0).position);
		GameObject shield = Driver.Find("Player Shield");
		Assert.True(MyPlayerData.HaveShield && shield != null);
		// A double tap at (2, 4) fires the queued Slow; 5.2 seconds later it has ended and the
		// mine speed is back to 2.5.
		Driver.Do("touch 2 4", "release", "touch 2 4", "release");
		Assert.True(MyPlayerData.HaveSlow);
		Driver.Survive(5.2f);
		Assert.False(MyPlayerData.HaveSlow);
		Assert.Equal(2.5f, DGMineScript.Speed, 3);

		Driver.Do("wait 0.1");
		// The shield absorbs this mine: 0.2 seconds later it is blinking, and 2.2 seconds after
		// the hit it is gone while play goes on.
		Driver.MeetMine(1.1f);
		Driver.Do("wait 0.2");
		Assert.True(MyPlayerData.ShieldBlinking);
		Driver.Do("wait 0.5");
		Assert.True(DodgeGame.Playing);
		Driver.Do("wait 1.5");
		Assert.False(shield.activeSelf || MyPlayerData.HaveShield);
		Assert.True(DodgeGame.Playing);
	}

	/// <summary>
	/// Gems of 8000 buy Invisible, Slow and Freeze exactly, and Freeze's refund is 3000, so
	/// Invisible and Slow together cost 5000. The labels 1, 2 and 3 are queue positions.
	/// </summary>
	[Fact]
	public void AbilitiesAreRedeemedReturnedAndFiredInOrder()
	{
		Driver.ToDodgeGame(1);
		MyPlayerData.Gems = 8000;
		Driver.Do("click Invisible", "click Slow", "click Freeze");
		Assert.Equal(0, MyPlayerData.Gems);
		Assert.Equal(new[] { "1", "2", "3" }, new[] { Driver.Text("InvisibleTxt"), Driver.Text("SlowTxt"), Driver.Text("FreezeTxt") });
		Driver.Do("click Shield");
		Assert.Equal("PURCHASE GEMS!", Driver.Text("Title"));
		// With Gems at 0, Shield asks for gems. Clicking Slow again does not take it off because
		// it is not last in the queue, while clicking the last one, Freeze, refunds its 3000 and
		// clears its label.
		Driver.Do("click No", "click Slow");
		Assert.Equal("2", Driver.Text("SlowTxt"));
		Driver.Do("click Freeze");
		Assert.Equal(3000, MyPlayerData.Gems);
		Assert.Equal("", Driver.Text("FreezeTxt"));
		Driver.Do("click Freeze");
		Assert.Equal(new[] { "Invisible", "Slow", "Freeze" }, MyPlayerData.Abilities.Take(3));

		// Auto Use fires the queue at Play: Invisible first, with alpha 0.2 and a trigger
		// collider. Then every 5 seconds the next one: Slow divides the 2.5 speed by 3 to about
		// 0.833, Freeze sets it to 0, and after Freeze the speed returns to 2.5.
		Driver.Do("click Settings", "wait 1", "click Auto Use", "click Done", "wait 1");
		Assert.True(MyGameData.AutoStart);
		Driver.Do("click Play", "wait 0.1");
		Assert.True(MyPlayerData.HaveInvisibility);
		Assert.Equal(0.2f, Driver.Player.renderer.material.color.a, 3);
		Assert.True(Driver.Player.GetComponent<CircleCollider2D>().isTrigger);
		Driver.Survive(5);
		Assert.True(MyPlayerData.HaveSlow && !MyPlayerData.HaveInvisibility);
		Assert.Equal(1f, Driver.Player.renderer.material.color.a);
		Assert.Equal(2.5f / 3, DGMineScript.Speed, 3);
		Driver.Survive(5);
		Assert.True(MyPlayerData.HaveFreeze && !MyPlayerData.HaveSlow);
		Assert.Equal(0f, DGMineScript.Speed);
		Driver.Survive(5);
		Assert.False(MyPlayerData.HaveFreeze);
		Assert.Equal(2.5f, DGMineScript.Speed, 3);
	}

	/// <summary>
	/// With no gems, Shield then Yes opens the store, showing a price for each of the three packs.
	/// </summary>
	[Fact]
	public void TheStoreShowsBillingPricesAndOnlyAGrantedPackCreditsGems()
	{
		Driver.ToDodgeGame(1);
		Driver.Do("click Shield", "click Yes");
		Assert.True(Driver.Find("Store") != null);
		Assert.Equal(new[] { "$0.99", "$1.99", "$2.99" }, new[] { Driver.Text("Pack Price"), Driver.Text("Sack Price"), Driver.Text("Barrel Price") });
		Driver.Do("click Pack of Gems");
		Assert.Equal("BUY PACK OF GEMS!", Driver.Text("Title"));
		Assert.True(Driver.Find("Store") == null);
		// Confirming a pack that billing has not granted leaves Gems at 0.
		Driver.Do("click Yes", "wait 1.1");
		Assert.Equal(0, MyPlayerData.Gems);

		Driver.Do("click Shield", "click Yes", "click Close Store");
		Assert.True(Driver.Find("Store") == null);
		// Only after billing grants the first pack does the same purchase path credit 15000 gems,
		// which the dodge game's total text shows as well.
		OpenIAB.GrantPurchase("Item1");
		Driver.Do("click Shield", "click Yes", "click Pack of Gems", "click Yes", "wait 1.1");
		Assert.Equal(15000, MyPlayerData.Gems);
		Assert.Equal("15000", Object.FindObjectsOfType<DodgeGame>()[0].TotalGemsTxt.text);
	}

	[Fact]
	public void AFinishedRewardVideoGives500GemsAndASkippedOneOnlyHidesTheButton()
	{
		Driver.ToDodgeGame(1);
		MyPlayerData.Gems = 100;
		// Two failures with one retry between them leave Tries at 1 before the reward button is
		// used.
		Driver.Do("click Play", "wait 0.5");
		Driver.MeetMine(0.4f);
		Driver.Do("wait 2", "click Try Again", "wait 3", "click Play", "wait 0.5");
		Driver.MeetMine(0.4f);
		Driver.Do("wait 2");
		Assert.Equal(1, MyGameData.Tries);
		int gems = MyPlayerData.Gems;
		// A finished video adds 500 gems to both the stored count and the total text, resets Tries
		// to 0 and removes the button.
		Driver.Do("click Bonus Gem", "wait 0.6");
		Assert.Equal(gems + 500, MyPlayerData.Gems);
		Assert.Equal((gems + 500).ToString(), Driver.Text("Total Gems"));
		Assert.Equal(0, MyGameData.Tries);
		Assert.True(Driver.Find("Bonus Gem") == null);

		Driver.Do("click Try Again", "wait 3", "click Play", "wait 0.5");
		Driver.MeetMine(0.4f);
		Driver.Do("wait 2");
		// A skipped video, set before the click, removes the button but adds nothing and leaves
		// the game scene loaded.
		Advertisement.NextResult = ShowResult.Skipped;
		gems = MyPlayerData.Gems;
		Driver.Do("click Bonus Gem", "wait 0.6");
		Assert.Equal(gems, MyPlayerData.Gems);
		Assert.True(Driver.Find("Bonus Gem") == null);
		Assert.Equal("DodgeGame", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsSlideInAreSavedAndAskBillingForNoAdsAndRestore()
	{
		Driver.ToMainMenu();
		Driver.Do("click Settings", "wait 0.1");
		GameObject panel = Driver.Find("SettingsScreen(Clone)");
		// At 0.1 seconds the panel is still sliding, between y 1 and 1499; one second after Done
		// it rests at exactly 1500 and is inactive.
		Assert.InRange(panel.transform.localPosition.y, 1f, 1499f);
		Driver.Do("wait 1", "click Auto Use", "slide Volume 0.3", "slide Sensitivity 4", "click Done", "wait 1");
		Assert.Equal(0f, panel.transform.localPosition.y - 1500f);
		Assert.False(panel.activeSelf);

		Driver.Do("click Settings", "wait 1", "click No-Ads");
		Assert.Equal("PURCHASE NO-ADS!", Driver.Text("Title"));
		// Yes on No-Ads without a granted purchase leaves ads on, and a restore then finds
		// nothing.
		Driver.Do("click Yes", "click Restore");
		Assert.True(MyGameData.GameHaveAds);
		Assert.Equal("CHECK AND RESTORE!", Driver.Text("Title"));
		Driver.Do("click Yes");
		Assert.Equal("NO PURCHASE FOUND!", Driver.Text("Title"));
		Driver.Do("click OK", "click Info", "wait 0.1");
		Assert.Equal("Tutorial", Application.loadedLevelName);

		// After the restart, the settings changed earlier in this test are read back from storage.
		Driver.Restart();
		OpenIAB.GrantPurchase("No Ads");
		Assert.True(MyGameData.AutoStart);
		Assert.Equal(0.3f, MyGameData.FXVolume);
		Assert.Equal(4f, MyGameData.Sensitivity);
		Driver.Do("wait 1");
		// The mapSku call comes before the restore, which follows a 6 second wait; the restore
		// then finds the No Ads grant, turns ads off, and the No-Ads info reports ads as already
		// removed.
		OpenIAB.mapSku("Item2", OpenIAB_Android.STORE_GOOGLE, "bubbledodge_unlisted");
		Driver.Do("wait 6", "click Settings", "wait 1", "click Restore", "click Yes");
		Assert.Equal("PURCHASE RESTORED!", Driver.Text("Title"));
		Assert.False(MyGameData.GameHaveAds);
		Driver.Do("click OK", "click No-Ads");
		Assert.StartsWith("You are already", Driver.Text("No-Ads Info"));
	}

	/// <summary>
	/// Share logs FB in and posts a caption for 0 completed levels, and the user name and profile
	/// picture load. Like opens the game's page, which appears in the log. FB Login while already
	/// logged in only shows a notification.
	/// </summary>
	[Fact]
	public void FacebookLogsInSharesLikesInvitesAndPostsANewBest()
	{
		Driver.ToMainMenu();
		Driver.Do("click Share");
		Assert.True(FB.IsLoggedIn);
		Assert.Contains("completed 0 levels", FB.LastFeedCaption);
		Assert.Equal("Tester", DORVANEX.iMyFB.UserName);
		Assert.True(Driver.Find("Profile Picture").GetComponent<RawImage>().texture != null);
		Driver.Do("click Like");
		Assert.Contains("OpenURL: https://fanpage.example/pages/game-page", Driver.Log);
		Driver.Do("click FB Login");
		Assert.Equal("FB NOTIFICATION!", Driver.Text("Title"));
		Driver.Do("click OK", "click Settings", "wait 1", "click Invite");
		Assert.Contains("Successfully send request!", Driver.Log);

		// Completing level 1 by surviving 26 seconds, past the 25 second limit, posts the score
		// "1".
		Driver.Do("click Done", "wait 1", "click +", "touch 0 -1.5", "release", "wait 2.5", "click Play");
		Driver.Survive(26);
		Assert.Equal("1", FB.PostedScore);
	}

	[Fact]
	public void GooglePlayShowsTheBoardReportsBestsAndKeepsAnOfflineOne()
	{
		Driver.ToMainMenu();
		Assert.True(Social.localUser.authenticated);
		Driver.Do("click Leaderboard");
		Assert.Contains("PlayGames: leaderboards", Driver.Log);
		DORVANEX.iMyGooglePlay.RevealAchievement("first");
		// Revealing an achievement records 0 progress, unlocking it records 100, and incremental
		// progress records the value passed, here 3.
		Assert.Equal(0, PlayGamesPlatform.Achievements["first"]);
		MyGooglePlay.UnlockAchievement("first");
		MyGooglePlay.ReportAchievementProgress("steps", 3);
		Assert.Equal(100, PlayGamesPlatform.Achievements["first"]);
		Assert.Equal(3, PlayGamesPlatform.Achievements["steps"]);

		Driver.Do("click +", "touch 0 -1.5", "release", "wait 2.5", "click Play");
		Driver.Survive(26);
		Assert.Equal(1, PlayGamesPlatform.Scores["YOUR_LEADERBOARD_ID"]);
		// The second completion happens offline, so the board keeps 1 and GPNeedToSave is set.
		// After a restart and 7 seconds online, the pending 2 is sent and the flag cleared.
		Driver.Do("wait 4", "network off", "click Next Level", "wait 3", "click Play");
		Driver.Survive(26);
		Assert.Equal(1, PlayGamesPlatform.Scores["YOUR_LEADERBOARD_ID"]);
		Assert.True(MyPlayerData.GPNeedToSave);

		Driver.Restart();
		Driver.Do("wait 7");
		Assert.Equal(2, PlayGamesPlatform.Scores["YOUR_LEADERBOARD_ID"]);
		Assert.False(MyPlayerData.GPNeedToSave);

		// After the board is seeded with 40, signing out and calling Init again activates the
		// platform a second time, and BestScore takes the board's 40.
		PlayGamesPlatform.SeedScore("YOUR_LEADERBOARD_ID", 40);
		DORVANEX.iMyGooglePlay.SignOut();
		Assert.False(Social.localUser.authenticated);
		DORVANEX.iMyGooglePlay.Init();
		// Splitting the log on the marker and subtracting one counts its occurrences: two
		// occurrences give three pieces.
		Assert.Equal(2, Driver.Log.Split("PlayGames: activated").Length - 1);
		Assert.Equal(40, MyPlayerData.BestScore);
	}

	[Fact]
	public void ConnectionLossHidesTheOnlineButtonsUntilTheNetworkIsBack()
	{
		Driver.Start();
		// Seven seconds offline bring up the error, hide the three online buttons and leave ads,
		// billing and sign-in uninitialized.
		Driver.Do("network off", "wait 7");
		Assert.Equal("CONNECTION ERROR!", Driver.Text("Title"));
		Assert.True(Driver.Find("Share") == null && Driver.Find("Like") == null && Driver.Find("Leaderboard") == null);
		Assert.False(DORVANEX.iMyAdMob.isInitialized || DORVANEX.iMyIAB.isInitialized || Social.localUser.authenticated);
		// After OK, 31 seconds more offline must not bring the error back.
		Driver.Do("click OK", "wait 31");
		Assert.True(Driver.Find("UniversalMsgScreen(Clone)") == null);

		// Thirty-one seconds after the network returns, the buttons are back and all three
		// services have started.
		Driver.Do("network on", "wait 31");
		Assert.True(Driver.Find("Share") != null && Driver.Find("Like") != null && Driver.Find("Leaderboard") != null);
		Assert.True(DORVANEX.iMyAdMob.isInitialized && DORVANEX.iMyIAB.isInitialized && Social.localUser.authenticated);
	}

	[Fact]
	public void TheMiniGamesScreenScrollsPopsAndGoesBack()
	{
		Driver.ToMainMenu();
		MyPlayerData.Gems = 12;
		Driver.Do("click Mini Games", "wait 2.2");
		Assert.Equal("MiniGameScreen", Application.loadedLevelName);
		// The gem label is prefixed "= ", so 12 gems shows "= 12".
		Assert.Equal("= 12", Driver.Text("Gem Count"));
		Driver.Do("wait 3");
		Assert.InRange(Driver.Find("Bubbles").transform.childCount, 5, 7);

		Transform list = Driver.Find("Scroll View").transform;
		// Each pair of touches drags the list by one unit; the list y is checked to three decimals
		// at 7, then at 20, and the long drag to -20 stops at 5.
		Driver.Do("touch 2.5 0", "touch 2.5 1");
		Assert.Equal(7f, list.position.y, 3);
		Driver.Do("touch 2.5 9", "touch 2.5 10");
		Assert.Equal(20f, list.position.y, 3);
		Driver.Do("touch 2.5 -20");
		Assert.Equal(5f, list.position.y, 3);
		Driver.Do("release");

		Driver.Do("click Mini Game 1");
		GameObject pop = Driver.Find("Pop Bubbles");
		// Popping Mini Game 1 spawns 15 bubbles at the MG1 position and disables its button, and
		// the menu loads 3.1 seconds later.
		Assert.Equal(15, pop.transform.childCount);
		Assert.Equal(Driver.Find("MG1").transform.position, pop.transform.position);
		Assert.True(Driver.Find("Mini Game 1").GetComponent<Button>().enabled == false);
		Driver.Do("wait 3.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Driver.Do("click Mini Games", "wait 2.2", "click Main Menu", "wait 2.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheLevelPickerStepsWrapsColoursAndRepeatsWhileHeld()
	{
		Driver.ToMainMenu();
		Text label = Driver.Find("Level Number").GetComponent<Text>();
		// Minus from 0 wraps to 500 and shows red; plus from 500 wraps back to 0 and shows green.
		Driver.Do("click -");
		Assert.Equal("500", label.text);
		Assert.Equal(Color.red, label.color);
		Driver.Do("click +");
		Assert.Equal("0", label.text);
		Assert.Equal(Color.green, label.color);

		// A 0.1 second hold leaves MaxLevel at 1 while a 1 second hold lifts it to 4, so the
		// picker repeats only once the hold lasts long enough.
		Driver.Do("click +", "touch 2.5 4.5", "wait 0.1", "release");
		Assert.Equal(1, MyPlayerData.MaxLevel);
		Driver.Do("touch 2.5 4.5", "wait 1", "release");
		Assert.Equal(4, MyPlayerData.MaxLevel);
		MyPlayerData.MaxLevel = 10;
		Driver.Do("click +");
		Assert.Equal(Color.green, label.color);
	}

	[Fact]
	public void ProgressAndSettingsComeBackAfterARestart()
	{
		Driver.ToMainMenu();
		// Two plus presses set MaxLevel to 2; the settings slides write the values that must come
		// back after the restart.
		Driver.Do("click +", "click +", "click Settings", "wait 1", "click Auto Use", "slide Volume 0.4", "slide Sensitivity 3");
		MyPlayerData.Gems = 321;
		MyPlayerData.BestScore = 7;
		MyPlayerData.Abilities[0] = "Slow";
		MyPlayerData.AbilityCount = 1;
		MyPlayerData.GPScore = 9;
		MyPlayerData.GPNeedToSave = true;

		Driver.Restart();
		Assert.Equal(321, MyPlayerData.Gems);
		Assert.Equal(2, MyPlayerData.MaxLevel);
		Assert.Equal(7, MyPlayerData.BestScore);
		Assert.Equal(1, MyPlayerData.AbilityCount);
		Assert.Equal("Slow", MyPlayerData.Abilities[0]);
		// PlayerName is not set in this test; "PlayTester" comes back from the restart.
		Assert.Equal("PlayTester", MyPlayerData.PlayerName);
		Assert.True(MyPlayerData.GPNeedToSave);
		Assert.Equal(9, MyPlayerData.GPScore);
		Assert.True(MyGameData.AutoStart);
		Assert.Equal(0.4f, MyGameData.FXVolume);
		Assert.Equal(3f, MyGameData.Sensitivity);
	}

	[Fact]
	public void HelpersConvertWithTheCameraChangeOnlyAlphaAndSaveKeys()
	{
		Driver.Start();
		// The conversion scale is 96 pixels to 1 unit, so 0.555 units is 53.28 pixels, which reads
		// back as 53.
		Assert.Equal(1f, MyTools.PixelsToUnity2D(96));
		Assert.Equal(53, MyTools.UnityToPixels2D(0.555f));
		GameObject thing = new GameObject("Thing");
		Renderer renderer = thing.AddComponent<SpriteRenderer>();
		renderer.material.color = new Color(0.2f, 0.4f, 0.6f, 1);
		// AdjustAlpha and MakeTransparent change only alpha, and MakeOpaque restores alpha 1 with
		// the original RGB untouched.
		MyTools.AdjustAlpha(thing, 0.5f);
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 0.5f), renderer.material.color);
		MyTools.MakeTransparent(thing);
		Assert.Equal(0f, renderer.material.color.a);
		MyTools.MakeOpaque(thing);
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 1), renderer.material.color);

		MyPlayerData.SaveData("Name Key", "Ann");
		MyPlayerData.SaveData("Int Key", 3);
		MyPlayerData.SaveData("Bool Key", true);
		MyPlayerData.SaveData("Float Key", 1.5f);
		Driver.Restart();
		Assert.Equal("Ann", PlayerPrefs.GetString("Name Key"));
		Assert.Equal(3, PlayerPrefs.GetInt("Int Key"));
		// A bool saved through SaveData is read back as the int 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Bool Key"));
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("Float Key"));
	}
}
