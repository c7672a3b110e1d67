// The rules and error paths that the jobs rest on, related cases grouped.
using System.Collections.Generic;
using OnePF;
using UnityEngine;
using Xunit;

public class RulesTests
{
	/// <summary>
	/// LoadRound sets MaxLevel and loads the dodge scene directly, without the menu; the 0.1 second
	/// wait lets the scene build its mines before they are counted.
	/// </summary>
	static void LoadRound(int level)
	{
		MyPlayerData.MaxLevel = level;
		Application.LoadLevel("DodgeGame");
		Driver.Do("wait 0.1");
	}

	/// <summary>
	/// Each row is an edge of a level band. Levels 0 and 10 share one mine and a red channel of 69
	/// while the speed climbs from 2.5 to 8, and level 12 starts the two-mine band at speed 3.
	/// Level 11 is left out because it is a bonus.
	/// </summary>
	[Fact]
	public void TheLevelTableSetsMinesSpeedAndColourByBandWithABonusEvery11th()
	{
		Driver.ToMainMenu();
		var table = new (int level, int mines, float speed, byte red)[]
		{
			(0, 1, 2.5f, 69), (10, 1, 8f, 69), (12, 2, 3f, 46), (30, 2, 8f, 46), (31, 3, 2f, 115), (50, 3, 6f, 115),
			(51, 4, 1f, 255), (70, 4, 5f, 255), (71, 5, 1.1f, 175), (100, 5, 4f, 175), (101, 6, 0.6f, 255),
			(150, 6, 5.5f, 255), (151, 7, 0.59f, 255), (200, 7, 5f, 255), (201, 8, 0.57f, 145), (251, 9, 0.55f, 60),
			(301, 10, 0.52f, 255), (500, 10, 4.5f, 255),
		};
		foreach (var row in table)
		{
			LoadRound(row.level);
			Assert.False(MyGameData.isBonusLevel);
			Assert.Equal(row.mines, Driver.Find("Mines").transform.childCount);
			Assert.Equal(row.speed, DGMineScript.Speed, 3);
			Assert.Equal(row.red, ((Color32)Camera.main.backgroundColor).r);
			Assert.Equal("Level " + MyPlayerData.MaxLevel + " - 25secs.", Driver.Text("Timer"));
		}
		// Loading the last row must leave MaxLevel at 500, not move it.
		Assert.Equal(1, MyPlayerData.MaxLevel == 500 ? 1 : 0);

		// The first load of 11 or 22 is a bonus with no mines; loading the same level again gives
		// the normal round with 2 mines.
		foreach (int bonus in new[] { 11, 22 })
		{
			LoadRound(bonus);
			Assert.True(MyGameData.isBonusLevel);
			Assert.Equal(0, Driver.Find("Mines").transform.childCount);
			LoadRound(bonus);
			Assert.False(MyGameData.isBonusLevel);
			Assert.Equal(2, Driver.Find("Mines").transform.childCount);
		}
	}

	/// <summary>
	/// The 13000 gems buy all four, so Shield costs 5000 beside Invisible and Slow at 2500 and
	/// Freeze at 3000. Clicking a queued ability refunds it only when it is the last one.
	/// </summary>
	[Fact]
	public void TheAbilityQueueRefundsOnlyTheLastFiresOnADoubleTapAndCompactsTheUnused()
	{
		Driver.ToDodgeGame(1);
		MyPlayerData.Gems = 13000;
		Driver.Do("click Shield", "click Invisible", "click Slow", "click Freeze");
		Assert.Equal(0, MyPlayerData.Gems);
		Driver.Do("click Shield", "click Slow");
		Assert.Equal(4, MyPlayerData.AbilityCount);
		Driver.Do("click Freeze");
		Assert.Equal(3, MyPlayerData.AbilityCount);
		Assert.Equal(3000, MyPlayerData.Gems);
		Assert.Equal("", Driver.Text("FreezeTxt"));
		Driver.Do("click Invisible");
		Assert.Equal(3, MyPlayerData.AbilityCount);
		// A double tap right after Play does not fire the shield; the one a second later does,
		// leaving ActiveAbility at 1.
		Driver.Do("click Freeze", "click Play", "touch 2 4", "release", "touch 2 4", "release");
		Assert.Equal(new[] { "Shield", "Invisible", "Slow", "Freeze" }, MyPlayerData.Abilities);
		Assert.False(MyPlayerData.HaveShield);
		Driver.Do("wait 1", "touch 2 4", "release", "touch 2 4", "release");
		Assert.True(MyPlayerData.HaveShield);
		Assert.Equal(1, MyPlayerData.ActiveAbility);
		// The shield takes this hit, and Invisible then lasts about 5 seconds before the next mine
		// ends the round.
		Driver.MeetMine(1.1f);
		Driver.Do("wait 2.5");
		Assert.False(MyPlayerData.HaveShield);
		Assert.True(DodgeGame.Playing);
		Driver.Do("touch 2 4", "release", "touch 2 4", "release");
		Assert.True(MyPlayerData.HaveInvisibility);
		Driver.Do("wait 5.2");
		Assert.False(MyPlayerData.HaveInvisibility);
		Driver.MeetMine(0.4f);
		Assert.False(DodgeGame.Playing);

		Assert.Equal(2, MyPlayerData.AbilityCount);
		// The unused Slow and Freeze move to the front with labels 1 and 2, and after the retry
		// the panel shows their icons with the third slot hidden.
		Assert.Equal(new[] { "Slow", "Freeze", null, null }, MyPlayerData.Abilities);
		Assert.Equal("1", Driver.Text("SlowTxt"));
		Assert.Equal("2", Driver.Text("FreezeTxt"));
		Driver.Do("wait 2", "click Try Again", "wait 3");
		DGAbilityScript panel = Object.FindObjectsOfType<DGAbilityScript>()[0];
		Assert.Equal("Slow Icon", panel.Ability1.sprite.name);
		Assert.Equal("Freeze Icon", panel.Ability2.sprite.name);
		Assert.False(panel.Ability3.gameObject.activeSelf);

		// Gems of 7500 buy Shield and Invisible, 5000 plus 2500. Auto Use fires Slow at the start,
		// and after the 26 second round only Invisible is left, now first.
		MyPlayerData.Gems = 7500;
		Driver.Do("click Shield", "click Invisible", "click Settings", "wait 1", "click Auto Use", "click Done", "wait 1", "click Play", "wait 0.1");
		Assert.True(MyPlayerData.HaveSlow);
		Driver.Survive(26);
		Assert.Equal("Level 1", Driver.Text("Timer"));
		Assert.Equal(new[] { "Invisible", null, null, null }, MyPlayerData.Abilities);
		Assert.Equal("1", Driver.Text("InvisibleTxt"));
	}

	[Fact]
	public void TheMessageDialogBuysTheItemOfItsModeAndNeedsTheNetwork()
	{
		Driver.ToDodgeGame(1);
		var packs = new (string title, string sku, int gems)[]
		{
			("BUY PACK OF GEMS!", "Item1", 15000), ("BUY SACK OF GEMS!", "Item2", 40000), ("BUY BARREL OF GEMS!", "Item3", 40000),
		};
		// Each pack is granted, then its dialog is raised; Yes credits that pack's gems and closes
		// the dialog. The sack and barrel give 40000 each.
		foreach (var pack in packs)
		{
			int before = MyPlayerData.Gems;
			OpenIAB.GrantPurchase(pack.sku);
			MyEventManager.TriggerShowMessage(pack.title);
			Driver.Do("click Yes");
			Assert.Equal(before + pack.gems, MyPlayerData.Gems);
			Assert.True(Driver.Find("UniversalMsgScreen(Clone)") == null);
		}

		// No-Ads removes ads only once billing has granted it.
		MyEventManager.TriggerShowMessage("PURCHASE NO-ADS!");
		Driver.Do("click Yes");
		Assert.True(MyGameData.GameHaveAds);
		OpenIAB.GrantPurchase("No Ads");
		MyEventManager.TriggerShowMessage("PURCHASE NO-ADS!");
		Driver.Do("click Yes");
		Assert.False(MyGameData.GameHaveAds);

		MyEventManager.TriggerShowMessage("PURCHASE GEMS!");
		// Offline, Yes on the gems dialog shows the error instead of the store; once back online
		// the store opens.
		Driver.Do("network off", "click Yes");
		Assert.Equal("CONNECTION ERROR!", Driver.Text("Title"));
		Assert.True(Driver.Find("Store") == null);
		Driver.Do("click OK", "network on");
		MyEventManager.TriggerShowMessage("PURCHASE GEMS!");
		Driver.Do("click Yes");
		Assert.True(Driver.Find("Store") != null);
	}

	[Fact]
	public void NetworkEventsAreRaisedOncePerChangeAndTheErrorShowsOnce()
	{
		Driver.ToMainMenu();
		List<string> events = new List<string>();
		MyNetwork.OnConnected += () => events.Add("on");
		MyNetwork.OnDisconnect += () => events.Add("off");
		// The first test, while connected, raises nothing, two offline tests raise a single off,
		// and two online tests a single on.
		MyNetwork.NetworkTest();
		Driver.Do("network off");
		MyNetwork.NetworkTest();
		MyNetwork.NetworkTest();
		Assert.Equal("CONNECTION ERROR!", Driver.Text("Title"));
		// After OK and 31 seconds, the error must not come back for the repeated offline test.
		Driver.Do("click OK", "wait 31");
		Assert.True(Driver.Find("UniversalMsgScreen(Clone)") == null);
		Driver.Do("network on");
		MyNetwork.NetworkTest();
		MyNetwork.NetworkTest();
		Assert.Equal(new[] { "off", "on" }, events);
	}

	[Fact]
	public void OfflineTheOnlineServicesStayOffAndFacebookRefusesTheLogin()
	{
		Driver.Start();
		// Seven seconds offline, then OK and a login attempt, leave sign-in, billing and FB login
		// all off; No-Ads then shows the connection error.
		Driver.Do("network off", "wait 7", "click OK", "click FB Login");
		Assert.False(Social.localUser.authenticated);
		Assert.False(DORVANEX.iMyIAB.isInitialized);
		Assert.False(FB.IsLoggedIn);
		Driver.Do("click Settings", "wait 1", "click No-Ads");
		Assert.Equal("CONNECTION ERROR!", Driver.Text("Title"));
	}

	/// <summary>
	/// A fresh start yields the defaults: auto start off, volume 0.8, sensitivity 2.5, ads on with
	/// a restore pending, zero counters and the name "NoName".
	/// </summary>
	[Fact]
	public void PrefsStartFromTheirDefaultsAndOnlyAStored1ReadsTrue()
	{
		Driver.Start();
		Assert.False(MyGameData.AutoStart);
		Assert.Equal(0.8f, MyGameData.FXVolume);
		Assert.Equal(2.5f, MyGameData.Sensitivity);
		Assert.True(MyGameData.GameHaveAds && MyGameData.NeedToRestoreIAP);
		Assert.Equal(0, MyPlayerData.Gems + MyPlayerData.MaxLevel + MyPlayerData.BestScore + MyPlayerData.AbilityCount + MyPlayerData.GPScore);
		Assert.Equal("NoName", MyPlayerData.PlayerName);
		Assert.False(MyPlayerData.GPNeedToSave);

		MyGameData.GameHaveAds = false;
		// A stored 2 reads back as false, so only a stored 1 counts as true.
		PlayerPrefs.SetInt("Auto Start", 2);
		PlayerPrefs.SetInt("GP Need To Save", 2);
		PlayerPrefs.Save();
		Driver.Restart();
		// Ads saved as off also clear the pending restore after the restart.
		Assert.False(MyGameData.GameHaveAds || MyGameData.NeedToRestoreIAP);
		Assert.False(MyGameData.AutoStart);
		Assert.False(MyPlayerData.GPNeedToSave);
	}
}
