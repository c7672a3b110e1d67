// The prefabs that the scripts load by name with Resources.Load, built fresh on each Instantiate.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Prefabs
{
	public static readonly string[] BubbleColours = { "Bubble Blue", "Bubble Green", "Bubble Orange", "Bubble Pink", "Bubble Purple", "Bubble Red", "Bubble Teal", "Bubble Yellow" };

	/// <summary>
	/// These names must match, spaces and case included, the strings the scripts pass to
	/// Resources.Load.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterPrefab("Gem", Gem);
		Engine.RegisterPrefab("Mines", Mine);
		Engine.RegisterPrefab("PowerUp-Shield", ShieldPowerUp);
		Engine.RegisterPrefab("Bubble", Bubble);
		foreach (string colour in BubbleColours)
		{
			// A wall bubble: 2.5 units across before the wall scale of 0.2.
			Engine.RegisterPrefab(colour, () => Build.Ball(colour, null, 2.5f));
		}
		Engine.RegisterPrefab("SettingsScreen", SettingsScreen);
		Engine.RegisterPrefab("UniversalMsgScreen", MessageScreen);
	}

	static GameObject Gem()
	{
		// The script sits on the child "Gem Sprite", and the shadow and the +N text are its
		// siblings under this root.
		GameObject root = Build.Obj("Gem");
		// As a trigger, the gem reports overlaps instead of pushing the player.
		GameObject gem = Build.Ball("Gem Sprite", root.transform, 0.5f, 0, 0, true);
		gem.AddComponent<ParticleSystem>();
		gem.AddComponent<Animator>();
		Build.Sound(gem);
		DGGemsScript script = gem.AddComponent<DGGemsScript>();
		script.Shadow = Build.Sprite("Shadow", root.transform, 0.5f, 0.2f, 0, -0.3f);
		script.SpriteText = Build.Sprite("SpriteText", root.transform, 0.4f, 0.2f).GetComponent<SpriteRenderer>();
		script.CollectSound1 = Build.Clip("Collect 1");
		script.CollectSound2 = Build.Clip("Collect 2");
		script.CollectSound3 = Build.Clip("Collect 3");
		script.FoundMeSound = Build.Clip("Found Me");
		script.Plus1 = Build.Art("+1");
		script.Plus3 = Build.Art("+3");
		script.Plus5 = Build.Art("+5");
		script.Plus10 = Build.Art("+10");
		return root;
	}

	static GameObject Mine()
	{
		// With no trigger and its own Rigidbody2D, a mine collides as a solid body, unlike gems
		// and shields.
		GameObject mine = Build.Ball("Mines", null, 0.6f);
		mine.AddComponent<Rigidbody2D>();
		Build.Sound(mine);
		DGMineScript script = mine.AddComponent<DGMineScript>();
		script.Shadow = Build.Sprite("Shadow", mine.transform, 0.6f, 0.2f, 0, -0.35f);
		script.PopSound = Build.Clip("Pop");
		script.HitSound = Build.Clip("Hit");
		return mine;
	}

	static GameObject ShieldPowerUp()
	{
		GameObject root = Build.Obj("PowerUp-Shield");
		// As with the gem, the collider and script are on the child and the shadow is on the root.
		GameObject shield = Build.Ball("Shield PowerUp", root.transform, 0.5f, 0, 0, true);
		Build.Sound(shield, "PowerUp");
		shield.AddComponent<ParticleSystem>();
		shield.AddComponent<DGPowerUpShieldScript>().Shadow = Build.Sprite("Shadow", root.transform, 0.5f, 0.2f, 0, -0.3f);
		return root;
	}

	static GameObject Bubble()
	{
		GameObject bubble = Build.Ball("Bubble", null, 0.5f);
		bubble.AddComponent<Rigidbody2D>();
		bubble.AddComponent<BubbleScript>();
		return bubble;
	}

	/// <summary>The settings panel starts parked above the screen, at 1500 px.</summary>
	static GameObject SettingsScreen()
	{
		GameObject panel = Build.Obj("SettingsScreen", null, 0, 1500);
		Build.Sound(panel);
		SettingsScript settings = panel.AddComponent<SettingsScript>();
		Transform t = panel.transform;
		// The handlers are bound at build time to this panel's own SettingsScript.
		Button autoUse = Build.Btn("Auto Use", t, settings.SwitchMode);
		// This is the Image that Build.Btn added to the button.
		settings.ButtonAutoUse = autoUse.GetComponent<Image>();
		settings.CheckMark = Build.Obj("Check Mark", autoUse.transform);
		settings.FBInviteButton = Build.Btn("Invite", t, settings.FBInviteClick);
		settings.VolumeSlider = Build.Slide("Volume", t, settings.AdjustVolume);
		settings.SensitivitySlider = Build.Slide("Sensitivity", t, settings.AdjustSensitivity);
		settings.NoAdInfo = Build.Label("No-Ads Info", t, "Remove the ads\nfor good.");
		Build.Btn("Done", t, settings.DoneButton);
		Build.Btn("No-Ads", t, settings.PurchaseNoAds);
		Build.Btn("Info", t, settings.InfoButtonPressed);
		Build.Btn("Restore", t, settings.RestoreButtonPressed);
		settings.ButtonClick = Build.Clip("Click");
		settings.ToggleSound = Build.Clip("Toggle");
		return panel;
	}

	static GameObject MessageScreen()
	{
		GameObject dialog = Build.Obj("UniversalMsgScreen");
		UniversalMsgScript message = dialog.AddComponent<UniversalMsgScript>();
		Transform t = dialog.transform;
		message.TitleText = Build.Label("Title", t);
		message.MsgText = Build.Label("Message", t);
		message.OkButton = Build.Btn("OK", t, message.OkButtonPressed);
		message.YesButton = Build.Btn("Yes", t, message.YesButtonPressed);
		message.NoButton = Build.Btn("No", t, message.NoButtonPressed);
		return dialog;
	}
}
