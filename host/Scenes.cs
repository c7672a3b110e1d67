// The five scenes: each builder makes the objects, components and inspector values its scripts
// look up, and wires the buttons to the handlers the scripts offer.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("SplashScreen", SplashScreen);
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("DodgeGame", DodgeGame);
		Engine.RegisterScene("Tutorial", Tutorial);
		Engine.RegisterScene("MiniGameScreen", MiniGameScreen);
	}

	/// <summary>The first scene: the services object, the splash and the fade cover, last in its canvas.</summary>
	static void SplashScreen()
	{
		Build.Obj("Services").AddComponent<DORVANEX>();
		GameObject canvas = Build.Canvas();
		GameObject splash = Build.Obj("Splash", canvas.transform);
		splash.AddComponent<CanvasGroup>();
		splash.AddComponent<SplashScreen>();
		// The cover is built after the splash, so it is the canvas's last child.
		GameObject cover = Build.Obj("Fade Cover", canvas.transform);
		cover.AddComponent<CanvasGroup>();
		cover.AddComponent<FadeCoverScript>();
	}

	/// <summary>The start bubble, "Bubble Clear", sits still at (0, -1.5).</summary>
	static void MainMenu()
	{
		GameObject canvas = Build.Canvas();
		Transform ui = canvas.transform;
		GameObject menu = Build.Obj("Main Menu");
		Build.Sound(menu);
		GameScript game = menu.AddComponent<GameScript>();
		game.GameUI = canvas;
		game.Cover = Build.Cover(ui);
		// The titles are world sprites outside the canvas, so their positions are in world units,
		// not pixels.
		game.Title1 = Build.Sprite("Title 1", null, 3, 0.8f, 0, 3.4f);
		game.Title2 = Build.Sprite("Title 2", null, 3, 0.8f, 0, 2.4f);
		game.WallRight = Build.Obj("Wall Right");
		game.WallLeft = Build.Obj("Wall Left");
		game.Bubbles = Build.Obj("Bubbles");
		Build.Sound(game.Bubbles, "Bubbles");
		Build.Ball("Bubble Clear", null, 1.2f, 0, -1.5f);
		// Under the canvas, positions are in pixels: this button sits 180 px left of centre and
		// 400 px below it.
		game.LeaderBoardText = Build.Btn("Leaderboard", ui, game.GCLBClicked, -180, -400).gameObject;
		Build.Btn("FB Login", ui, game.FBLoginClick, 180, -400);
		game.FBShareButton = Build.Btn("Share", ui, game.ShareClick, 100, -300).gameObject;
		game.FBLikeButton = Build.Btn("Like", ui, game.LikeClick, 200, -300).gameObject;
		Build.Btn("Mini Games", ui, game.MiniGamesClick, -180, -300);
		Build.Btn("Settings", ui, game.ShowSettingsPressed, 220, 440);
		// The object is hidden before the RawImage is added, so it starts inactive.
		game.ProfilePic = Build.Hidden(Build.Obj("Profile Picture", ui, 180, -340)).AddComponent<RawImage>();
		game.PopSound = Build.Clip("Pop");
		game.ButtonClick = Build.Clip("Click");
		game.BubbleSelect = Build.Clip("Select");

		TemporaryScript picker = Build.Obj("Level Picker", ui).AddComponent<TemporaryScript>();
		picker.TempTxt = Build.Label("Level Number", ui, "", 0, -200);
		picker.ButtonPlus = Build.Btn("+", ui, () => picker.ChangeLevel(1), 80, -200);
		picker.ButtonMinus = Build.Btn("-", ui, () => picker.ChangeLevel(2), -80, -200);
	}

	/// <summary>The player's root carries the sound and particles; its child "Player" is what mines and gems meet.</summary>
	static GameObject Player(float y)
	{
		GameObject root = Build.Obj("Player Bubble", null, 0, y);
		root.AddComponent<Rigidbody2D>();
		Build.Sound(root, "Ability");
		root.AddComponent<ParticleSystem>();
		// "Player" is built first, so it is child 0 of the root; DodgeGame and Tutorial rely on
		// that index.
		GameObject player = Build.Ball("Player", root.transform, 0.6f);
		// The shield is twice the player's 0.6 and starts hidden. It is the first child of
		// "Player", so it is child 0 there, and it has its own "Shield Hit" sound.
		Build.Sound(Build.Hidden(Build.Ball("Player Shield", player.transform, 1.2f)), "Shield Hit");
		return root;
	}

	static void Walls()
	{
		DGBubbleWallScript walls = Build.Obj("Walls").AddComponent<DGBubbleWallScript>();
		walls.TopWall = Build.Obj("Top Walls");
		walls.BottomWall = Build.Obj("Bottom Walls");
		walls.RightWall = Build.Obj("Right Walls");
		walls.LeftWall = Build.Obj("Left Walls");
	}

	static void DodgeGame()
	{
		GameObject canvas = Build.Canvas();
		Transform ui = canvas.transform;
		GameObject root = Build.Obj("Dodge Game");
		Build.Sound(root);
		DodgeGame game = root.AddComponent<DodgeGame>();
		game.GameUI = canvas;
		// No field holds this object; only its name "Mines" marks it.
		Build.Obj("Mines");
		game.GemContainer = Build.Obj("Gems");
		Walls();

		GameObject playerRoot = Player(1);
		// Child 0 is "Player" only because Player() makes it first; "Bubble Pop" below is added
		// later as child 1.
		game.Bubble = playerRoot.transform.GetChild(0).gameObject;
		game.PlayerShield = game.Bubble.transform.GetChild(0).gameObject;
		game.BubblePop = Build.Hidden(Build.Sprite("Bubble Pop", playerRoot.transform, 0.6f, 0.6f));
		// Here the input script drives the child "Player"; the tutorial's input script gets the
		// root instead.
		Build.Obj("Input").AddComponent<DGInputScript>().Player = game.Bubble;

		GameObject panel = Build.Sprite("Ability Panel", null, 1.6f, 0.4f);
		Build.Sound(panel);
		DGAbilityScript abilities = panel.AddComponent<DGAbilityScript>();
		abilities.Player = game.Bubble;
		abilities.PlayerShield = game.PlayerShield;
		SpriteRenderer[] icons = new SpriteRenderer[4];
		for (int i = 0; i < 4; i++)
		{
			// The icons are 0.4 apart starting at -0.6, so x is -0.6, -0.2, 0.2 and 0.6, spanning
			// the 1.6-wide panel exactly.
			GameObject icon = Build.Hidden(Build.Sprite("Ability " + (i + 1), panel.transform, 0.4f, 0.4f, -0.6f + 0.4f * i));
			icon.AddComponent<Animation>();
			icons[i] = icon.GetComponent<SpriteRenderer>();
		}
		abilities.Ability1 = icons[0];
		abilities.Ability2 = icons[1];
		abilities.Ability3 = icons[2];
		abilities.Ability4 = icons[3];
		// The art follows the order of the redeem codes below: 1 shield, 2 invisible, 3 slow, 4
		// freeze.
		abilities.AbilityShield = Build.Art("Shield Icon");
		abilities.AbilityInvisible = Build.Art("Invisible Icon");
		abilities.AbilitySlow = Build.Art("Slow Icon");
		abilities.AbilityFreeze = Build.Art("Freeze Icon");
		// Each redeem button's child Text is its queue label.
		abilities.ShieldTxt = Build.Label("ShieldTxt", Build.Btn("Shield", ui, () => abilities.RedeemClick(1), -180, 300).transform);
		abilities.InvisibleTxt = Build.Label("InvisibleTxt", Build.Btn("Invisible", ui, () => abilities.RedeemClick(2), -60, 300).transform);
		abilities.SlowTxt = Build.Label("SlowTxt", Build.Btn("Slow", ui, () => abilities.RedeemClick(3), 60, 300).transform);
		abilities.FreezeTxt = Build.Label("FreezeTxt", Build.Btn("Freeze", ui, () => abilities.RedeemClick(4), 180, 300).transform);
		abilities.GemCountTxt = Build.Label("Gem Count", ui, "", 0, 380);
		abilities.Kaching = Build.Clip("Kaching");

		game.TimerTxt = Build.Label("Timer", ui, "", 0, 440);
		game.PlayButton = Build.Btn("Play", ui, game.PlayButtonPressed).gameObject;
		game.MainMenuButton = Build.Btn("Main Menu", ui, game.MainMenu, 0, -120).gameObject;
		game.SettingsButton = Build.Btn("Settings", ui, game.ShowSettingsPressed, 220, 440).gameObject;
		// Try Again and Next Level both call ResetButtonPressed, share the spot (0, -60) and start
		// hidden.
		game.ResetButton = Build.Hidden(Build.Btn("Try Again", ui, game.ResetButtonPressed, 0, -60).gameObject);
		game.NextLevelButton = Build.Hidden(Build.Btn("Next Level", ui, game.ResetButtonPressed, 0, -60).gameObject);

		// The results panel waits below the screen, at -1500 px.
		GameObject results = Build.Hidden(Build.Obj("Results", ui, 0, -1500));
		Transform lc = results.transform;
		Build.Sound(results);
		game.LCScreen = results;
		game.LCSTitleTxt = Build.Label("Result Title", lc);
		game.LCBonusLine = Build.Hidden(Build.Label("Bonus Line", lc, "BONUS: 100 x MINES").gameObject);
		game.GemCollectedTxt = Build.Label("Gems Collected", lc);
		// The count sounds sit on the label objects themselves, one on each counting label.
		Build.Sound(game.GemCollectedTxt.gameObject, "Count");
		game.MineMultiplierTxt = Build.Label("Mine Multiplier", lc);
		game.TotalGemsTxt = Build.Label("Total Gems", lc);
		Build.Sound(game.TotalGemsTxt.gameObject, "Count");
		game.LCClickMeBonus = Build.Hidden(Build.Btn("Bonus Gem", lc, game.LCClickBonusPressed).gameObject);
		Build.Sound(game.LCClickMeBonus, "Bonus");
		game.LCClickBonusImage = Build.Hidden(Build.Obj("Bonus Image", lc));
		game.LCClickBonusImage.AddComponent<Animation>();

		GameObject store = Build.Obj("Store", ui);
		Transform s = store.transform;
		game.StoreScreen = store;
		game.Item1Title = Build.Label("Pack Title", s, "PACK OF GEMS");
		game.Item1Price = Build.Label("Pack Price", s);
		game.Item2Title = Build.Label("Sack Title", s, "SACK OF GEMS");
		game.Item2Price = Build.Label("Sack Price", s);
		game.Item3Title = Build.Label("Barrel Title", s, "BARREL OF GEMS");
		game.Item3Price = Build.Label("Barrel Price", s);
		Build.Btn("Pack of Gems", s, () => game.ClickProduct(1));
		Build.Btn("Sack of Gems", s, () => game.ClickProduct(2));
		Build.Btn("Barrel of Gems", s, () => game.ClickProduct(3));
		// Closing the store is code 4, after the three products numbered 1 to 3.
		Build.Btn("Close Store", s, () => game.ClickProduct(4));

		// The cover is made after the results and the store, so it is the canvas's last child
		// here; in MainMenu it is the first.
		game.Cover = Build.Cover(ui);
		game.ButtonClick = Build.Clip("Click");
		game.TickTock = Build.Clip("Tick Tock");
		game.LevelSound1 = Build.Clip("Level 1");
		game.LevelSound2 = Build.Clip("Level 2");
		game.Kaching = Build.Clip("Kaching");
	}

	static void Tutorial()
	{
		GameObject canvas = Build.Canvas();
		Transform ui = canvas.transform;
		GameObject root = Build.Obj("Tutorial");
		Build.Sound(root);
		Tutorial tutorial = root.AddComponent<Tutorial>();
		tutorial.Cover = Build.Cover(ui);
		Build.Obj("Mines");
		Walls();

		GameObject player = Player(0);
		tutorial.Player = player;
		tutorial.PlayerBubble = player.transform.GetChild(0).gameObject;
		tutorial.PlayerShield = tutorial.PlayerBubble.transform.GetChild(0).gameObject;
		// The tutorial's input script gets the root "Player Bubble", not the child that
		// DodgeGame's input gets.
		Build.Obj("Tutorial Input").AddComponent<TutorialInputScript>().Player = player;
		// This is a world sprite of the same 1.6 by 0.4 as the game's ability panel.
		tutorial.StatusBar = Build.Sprite("Status Bar", null, 1.6f, 0.4f);

		tutorial.NextButton = Build.Btn("Next", ui, tutorial.NextButtonPressed, 270, -300).gameObject;
		tutorial.PlayButton = Build.Btn("Play", ui, tutorial.PlayButtonPressed, 100, -400).gameObject;
		tutorial.MainMenuButton = Build.Btn("Main Menu", ui, tutorial.MainMenuPressed, -100, -400).gameObject;
		tutorial.TextPanel = Build.Obj("Text Panel", ui, 0, 200);
		Transform panel = tutorial.TextPanel.transform;
		tutorial.Msg1 = Build.Label("Message 1", panel, "Welcome! Dodge the mines\nand collect the gems.");
		tutorial.Msg2 = Build.Label("Message 2", panel, "Touch and drag anywhere\nto move your bubble.");
		tutorial.Msg3 = Build.Label("Message 3", panel, "Your power-ups show\nin this bar.");
		tutorial.Msg4 = Build.Label("Message 4", panel, "A shield keeps you safe\nfrom a mine.");
		tutorial.Msg5 = Build.Label("Message 5", panel, "Double tap, or touch with a\nsecond finger, to use a power-up.");
		tutorial.Msg6 = Build.Label("Message 6", panel, "You are ready!\nPress Play.");

		tutorial.TheFinger = Build.Sprite("Finger", null, 0.5f, 0.5f);
		tutorial.TheFingerRing = Build.Obj("Finger Ring", tutorial.TheFinger.transform);
		tutorial.DoubleClickFinger = Animated("Double Tap Finger", null);
		tutorial.DoubleClickFingerRing = Animated("Double Tap Ring", null);
		tutorial.TwoFingerContainer = Build.Hidden(Build.Obj("Two Fingers"));
		Transform hands = tutorial.TwoFingerContainer.transform;
		tutorial.RightHand = Animated("Right Hand", hands);
		tutorial.RightHandRing = Animated("Right Hand Ring", hands);
		tutorial.LeftHand = Animated("Left Hand", hands);
		tutorial.LeftHandRing = Animated("Left Hand Ring", hands);
		tutorial.ButtonClick = Build.Clip("Click");
	}

	static GameObject Animated(string name, Transform parent)
	{
		GameObject go = Build.Obj(name, parent);
		go.AddComponent<Animation>();
		// Only parentless objects are hidden here. The hands stay active and are hidden through
		// their inactive "Two Fingers" container.
		return parent == null ? Build.Hidden(go) : go;
	}

	/// <summary>The list of six mini games scrolls as one world-space group.</summary>
	static void MiniGameScreen()
	{
		GameObject canvas = Build.Canvas();
		Transform ui = canvas.transform;
		GameObject root = Build.Obj("Mini Games");
		Build.Sound(root);
		MiniGameScreen screen = root.AddComponent<MiniGameScreen>();
		screen.Cover = Build.Cover(ui);
		screen.ScrollView = Build.Obj("Scroll View", null, 0, 5);
		for (int i = 1; i <= 6; i++)
		{
			// Each pass gets its own copy, because the for variable is shared and lambdas closing
			// over i would all see 7 after the loop.
			int num = i;
			// Each entry sits 3 units below the last, so MG1 is at y -3 and MG6 at -18. With the
			// view at 5, that is world 2 down to -13.
			GameObject mg = Build.Obj("MG" + i, screen.ScrollView.transform, 0, -3 * i);
			Button button = Build.Btn("Mini Game " + i, mg.transform, () => screen.MGPressed(num));
			// This is a world-space circle of radius 1 on the button's own object.
			button.gameObject.AddComponent<CircleCollider2D>().radius = 1;
			Text status = Build.Label("MG" + i + " Status", mg.transform, "LOCKED", 0, -1);
			// MiniGameScreen needs public fields MG1 to MG6, MG1Button to MG6Button and MG1Txt to
			// MG6Txt. GetField gives null for a missing name, and SetValue then throws
			// NullReferenceException.
			typeof(MiniGameScreen).GetField("MG" + i).SetValue(screen, mg);
			typeof(MiniGameScreen).GetField("MG" + i + "Button").SetValue(screen, button);
			typeof(MiniGameScreen).GetField("MG" + i + "Txt").SetValue(screen, status);
		}
		screen.GemCountTxt = Build.Label("Gem Count", ui, "", 0, 440);
		screen.Bubbles = Build.Obj("Bubbles");
		Build.Sound(screen.Bubbles, "Bubbles");
		screen.PopBubbles = Build.Obj("Pop Bubbles");
		screen.WallRight = Build.Obj("Wall Right");
		screen.WallLeft = Build.Obj("Wall Left");
		Build.Btn("Main Menu", ui, screen.MainMenuPressed, 0, -440);
		screen.ButtonPressSound = Build.Clip("Click");
		screen.PopSound = Build.Clip("Pop");
		screen.LockSound = Build.Clip("Lock");
		screen.UnlockSound = Build.Clip("Unlock");
	}
}
