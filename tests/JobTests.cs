// One test a job of shared/JOBS.md, driven as a player does, through the host's scenes and commands.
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
	[Fact]
	public void J1_SplashFadesThenServicesStartAndMainMenuLoads()
	{
		Driver.Start();
		Assert.Equal("SplashScreen", Application.loadedLevelName);
		Driver.Do("wait 1");
		CanvasGroup splash = Driver.Find("Splash").GetComponent<CanvasGroup>();
		Assert.InRange(splash.alpha, 0.3f, 0.8f);
		Assert.True(MyNetwork.NetworkTested && MyNetwork.isNetworkAvailable);

		Driver.Do("touch 0 0", "release");
		Assert.Equal(1f, splash.alpha, 2);
		Driver.Do("wait 1");
		Assert.InRange(splash.alpha, 0.2f, 0.99f);
		Assert.False(Social.localUser.authenticated);
		Driver.Do("wait 1.2");

		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(FadeCoverScript.Fading);
		Assert.True(Social.localUser.authenticated);
		Assert.True(DORVANEX.iMyIAB.isInitialized);
	}

	[Fact]
	public void J2_BubblesRiseUpTo75AndPopWhenTouchedWhileTitlesSlide()
	{
		Driver.ToMainMenu();
		GameObject title = Driver.Find("Title 1");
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

		GameObject bubble = Driver.Find("Bubbles").GetComponentsInChildren<BubbleScript>().Select(b => b.gameObject).First(b => b.transform.position.y > 0 && b.transform.position.y < 3);
		float y = bubble.transform.position.y;
		Driver.Do("wait 0.2");
		Assert.True(bubble.transform.position.y > y);

		Driver.Do(Driver.Touch(bubble.transform.position), "release");
		Assert.True(bubble.transform.position.y < -5);
	}

	[Fact]
	public void J3_StartBubbleFadesShowsAnAdThenANewSaveGetsTheTutorial()
	{
		Driver.ToMainMenu();
		MyPlayerData.Gems = 40;
		Driver.Do("touch 0 -1.5", "release", "wait 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.InRange(Driver.Find("Cover").GetComponent<CanvasGroup>().alpha, 0.3f, 0.7f);
		Assert.Equal(0, InterstitialAd.ShowCount + Advertisement.ShowCount);

		Driver.Do("wait 1.2");
		Assert.Equal(1, InterstitialAd.ShowCount + Advertisement.ShowCount);
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Equal(0, MyPlayerData.Gems);
	}

	[Fact]
	public void J4_TutorialWalksItsStepsAndAgainFromTheSettings()
	{
		Driver.ToMainMenu();
		Driver.Do("touch 0 -1.5", "release", "wait 2.5");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.True(Driver.Find("Message 1") != null);

		Driver.Do("click Next", "wait 3.1");
		Assert.True(Driver.Find("Message 2") != null);
		GameObject player = Driver.Find("Player Bubble");
		float limit = Object.FindObjectsOfType<TutorialInputScript>()[0].XLimit;
		Driver.Do("touch -2 -3", "touch 0 -3", "touch 2 -3", "touch 4 -3");
		Assert.Equal(limit, player.transform.position.x, 2);
		Driver.Do("release");

		Driver.Do("click Next", "click Next");
		Assert.True(Driver.Find("Message 4") != null);
		GameObject shield = Driver.Find("Player").transform.GetChild(0).gameObject;
		Driver.Do("wait 0.1");
		bool shown = shield.activeSelf;
		Driver.Do("wait 5");
		Assert.NotEqual(shown, shield.activeSelf);

		Driver.Do("click Next", "wait 3.1");
		Assert.True(Driver.Find("Message 5") != null);
		shown = shield.activeSelf;
		Driver.Do("touch 1 1", "release", "touch 1 1", "release");
		Assert.NotEqual(shown, shield.activeSelf);
		Driver.Do("wait 1.1", "touch 1 1", "touch 1 1 -1 -1", "release");
		Assert.Equal(shown, shield.activeSelf);

		Driver.Do("click Next");
		Assert.True(Driver.Find("Message 6") != null);
		Driver.Do("click Main Menu", "wait 2.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Driver.Do("click Settings", "wait 1", "click Info", "wait 0.1");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.True(Driver.Find("Message 1") != null);
		Driver.Do("click Next");
		Assert.True(Driver.Find("Message 2") != null);
		Driver.Do("click Play", "wait 2.1");
		Assert.Equal("DodgeGame", Application.loadedLevelName);
	}

	[Fact]
	public void J5_ALevelIsSetFromTheSaveAndCompletedAfter25Seconds()
	{
		Driver.ToMainMenu();
		Driver.Do("click +", "touch 0 -1.5", "release", "wait 2.5");
		Assert.Equal("Level 1 - 25secs.", Driver.Text("Timer"));
		Assert.Equal(1, Driver.Find("Mines").transform.childCount);
		Assert.Equal(2.5f, DGMineScript.Speed);
		Assert.Equal((Color)new Color32(69, 114, 138, 255), Camera.main.backgroundColor);

		Driver.Do("click Play");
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
		Assert.Equal(MyPlayerData.Score, MyPlayerData.Gems);
		Driver.Survive(20);
		Assert.Equal("Level 1", Driver.Text("Timer"));
		int score = MyPlayerData.Score;
		Assert.Equal(2, MyPlayerData.MaxLevel);
		Assert.Equal(1, MyPlayerData.BestScore);

		Driver.Do("wait 3");
		Assert.Equal("LEVEL COMPLETED!", Driver.Text("Result Title"));
		Assert.Equal(score.ToString(), Driver.Text("Gems Collected"));
		Assert.Equal((score + 100).ToString(), Driver.Text("Total Gems"));
		Assert.Equal(score + 100, MyPlayerData.Gems);
		Assert.True(Driver.Find("Bonus Line") != null);

		Driver.Do("click Next Level", "wait 3");
		Assert.Equal("Level 2 - 25secs.", Driver.Text("Timer"));
	}

	[Fact]
	public void J6_AMineOnThePlayerFailsTheLevelAndTryAgainReplaysIt()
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
			Assert.Equal((MyPlayerData.Gems - MyPlayerData.Score).ToString(), Driver.Text("Total Gems"));
			Driver.Do("wait 1.5");
			Assert.Equal(MyPlayerData.Gems.ToString(), Driver.Text("Total Gems"));
			Assert.Equal(0, InterstitialAd.ShowCount + Advertisement.ShowCount - 1);

			Driver.Do("click Try Again", "wait 3");
			Assert.Equal("Level 3 - 25secs.", Driver.Text("Timer"));
			Assert.Equal(tries == 5 ? 0 : tries, MyGameData.Tries);
		}
		Assert.Equal(2, InterstitialAd.ShowCount + Advertisement.ShowCount);
	}

	[Fact]
	public void J7_EveryEleventhLevelIsABonusGridThenTheNormalLevel()
	{
		Driver.ToDodgeGame(11);
		Assert.Equal("- BONUS LEVEL! -", Driver.Text("Timer"));
		Assert.Equal(0, Driver.Find("Mines").transform.childCount);
		DGGemsScript[] gems = Object.FindObjectsOfType<DGGemsScript>();
		Assert.True(gems.Length > 100);
		Assert.Single(gems, g => g.SecretEnemy);
		Assert.All(gems, g => Assert.True(Vector2.Distance(g.transform.position, Vector2.zero) > 0.5f));

		Driver.Do("click Play", "wait 4");
		Assert.All(gems, g => Assert.True(g != null && !g.GetComponent<Animator>().enabled));
		Vector2 enemy = gems.Single(g => g.SecretEnemy).transform.position;
		DGGemsScript far = gems.First(g => Vector2.Distance(g.transform.position, enemy) > 2 && Vector2.Distance(g.transform.position, Vector2.zero) > 2);
		Driver.MovePlayer(far.transform.position);
		int collected = MyPlayerData.Gems;
		Assert.True(collected > 0);
		Assert.True(DodgeGame.Playing);

		Driver.MovePlayer(enemy);
		Assert.False(DodgeGame.Playing);
		Driver.Do("wait 3");
		Assert.Equal("LEVEL COMPLETED!", Driver.Text("Result Title"));
		Assert.Equal(MyPlayerData.Score + 200, MyPlayerData.Gems);
		Assert.Equal(11, MyPlayerData.MaxLevel);

		Driver.Do("click Next Level", "wait 3");
		Assert.Equal("Level 11 - 25secs.", Driver.Text("Timer"));
		Assert.Equal(2, Driver.Find("Mines").transform.childCount);
	}

	[Fact]
	public void J8_TheShieldPowerUpTakesOneMineThenBlinksAway()
	{
		Driver.ToDodgeGame(1);
		Driver.Do("click Play");
		GameObject powerUp = null;
		for (int i = 0; i < 250 && powerUp == null; i++)
		{
			Driver.Survive(0.1f);
			powerUp = Driver.Find("PowerUp-Shield(Clone)");
		}
		Driver.MovePlayer(powerUp.transform.GetChild(0).position);
		GameObject shield = Driver.Find("Player Shield");
		Assert.True(MyPlayerData.HaveShield && shield != null);

		Driver.Do("wait 0.1");
		Driver.MeetMine(1.1f);
		Driver.Do("wait 0.2");
		Assert.True(MyPlayerData.ShieldBlinking);
		Driver.Do("wait 0.5");
		Assert.True(DodgeGame.Playing);
		Driver.Do("wait 1.5");
		Assert.False(shield.activeSelf || MyPlayerData.HaveShield);
		Assert.True(DodgeGame.Playing);
	}
}
