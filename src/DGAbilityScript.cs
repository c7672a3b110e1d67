/*
 * Runs a player's bought abilities (Shield, Invisible, Freeze, Slow) during a round and lets the
 * player buy or return them between rounds. Game events from MyEventManager drive the flow. Start
 * or continue fires the first ability. Each timed ability ends in AbilityDuration, which then
 * chains to the next. Game over or level completion ends any active effect and compacts the unused
 * abilities with PrepareAbilities. MyPlayerData.Abilities, AbilityCount and ActiveAbility (the
 * 1-based slot last fired) form the queue shared by every method. The slot labels (ShieldTxt and
 * the others) hold each bought ability's 1-based slot number as text and serve as purchase state
 * in RedeemClick.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DGAbilityScript : MonoBehaviour {
	
	public GameObject Player;
	public GameObject PlayerShield;
	/// <summary>
	/// Slot icons in firing order; Start gives slot N the sprite of Abilities[N-1] and shows it.
	/// </summary>
	public SpriteRenderer Ability1;
	public SpriteRenderer Ability2;
	public SpriteRenderer Ability3;
	public SpriteRenderer Ability4;
	public Sprite AbilityShield;
	public Sprite AbilitySlow;
	public Sprite AbilityFreeze;
	public Sprite AbilityInvisible;
	/// <summary>
	/// Each label shows its ability's 1-based slot number as text; an empty label means that
	/// ability is not bought, which RedeemClick tests.
	/// </summary>
	public Text ShieldTxt;
	public Text InvisibleTxt;
	public Text SlowTxt;
	public Text FreezeTxt;

	GameObject BubbleWall;
	/// <summary>
	/// While true, FixedUpdate slides this panel left until Update sees it has fully left the
	/// screen.
	/// </summary>
	bool Hiding;
	/// <summary>
	/// Speed is the per-step slide distance while a round is playing; StatX and StatY are the
	/// resting position computed in Start.
	/// </summary>
	float Speed = 0.05f,StatX = 0,StatY = 0;
	/// <summary>
	/// Set on game over and level complete so AbilityDuration stops chaining to the next ability;
	/// only Start clears it.
	/// </summary>
	bool isGameOver;

	public Text GemCountTxt;
	public AudioClip Kaching;
	int ShieldPrice = 5000;
	int InvisiblePrice = 2500;
	int SlowPrice = 2500;
	int FreezePrice = 3000;

	// Cleanup when the object is destroyed
	void OnDestroy() {

		// Event unsubscriptions
		MyEventManager.OnGameStart -= HandleOnGameStart;
		MyEventManager.OnGameContinue -= HandleOnGameContinue;
		MyEventManager.OnGameOver -= HandleOnGameOver;
		MyEventManager.OnUserSpecial -= HandleOnUserSpecial;
		MyEventManager.OnLevelComplete -= HandleOnLevelComplete;
	}
	
	//Initializations during very first scene load
	void Awake() {
		
		// Event subscriptions
		MyEventManager.OnGameStart += HandleOnGameStart;
		// Subscribing in Awake means the handlers are in place before any Start in the scene can
		// raise these events.
		MyEventManager.OnGameContinue += HandleOnGameContinue;
		MyEventManager.OnGameOver += HandleOnGameOver;
		MyEventManager.OnUserSpecial += HandleOnUserSpecial;
		MyEventManager.OnLevelComplete += HandleOnLevelComplete;
	}
	
	// Event called to notify level completion.
	void HandleOnLevelComplete ()
	{
		// Active effects are ended first, then the unused abilities are carried over to the next
		// round. The round is over, so ending the effects fires no further ability.
		isGameOver = true;
		AbilityDuration();
		// Carries the abilities that never fired over to the next round (see PrepareAbilities).
		PrepareAbilities();
	}
	
	// Event called when user invokes special ability manually.
	void HandleOnUserSpecial ()
	{
		// ProcessAbilities(true) skips the AutoStart check, so a manual request fires the next
		// ability even when auto-start is off.
		if(MyPlayerData.AbilityCount > 0 && MyGameData.UserSpecialAllowed) {
			ProcessAbilities(true);
		}
	}
	
	// Event called to notify game over.
	void HandleOnGameOver ()
	{
		isGameOver = true;
		AbilityDuration();
		PrepareAbilities();
	}
	
	// Event called to notify game continue.
	void HandleOnGameContinue ()
	{
		// ProcessAbilities(false) fires only if MyGameData.AutoStart is on; otherwise this just
		// re-enables manual use.
		if(MyPlayerData.AbilityCount > 0) {
			MyPlayerData.CanUseAbility = true;
			ProcessAbilities(false);
		}
	}
	
	// Event called to notify game start.
	void HandleOnGameStart ()
	{
		if(MyPlayerData.AbilityCount > 0) {
			MyPlayerData.CanUseAbility = true;
			ProcessAbilities(false);
		}
	}
	
	void Start () {

		// A temporary bubble is created only to measure its scaled size, then destroyed; the panel
		// is placed relative to the left wall built from the same prefab and scaler.
		BubbleWall = Instantiate(Resources.Load("Bubble Blue")) as GameObject;
		BubbleWall.transform.position = Vector2.zero;
		BubbleWall.transform.localScale = Vector3.one;
		BubbleWall.transform.localScale *= MyGameData.BWallScaler;

		// X lands one wall-bubble width inside the left screen edge plus this panel's half width,
		// so the panel sits just right of the left wall.
		StatX = -MyGameData.UnityXMax + BubbleWall.renderer.bounds.size.x + renderer.bounds.extents.x;
		// Y puts the panel's top edge a half bubble below the vertical centre.
		StatY = -BubbleWall.renderer.bounds.extents.y - renderer.bounds.extents.y;
		BubbleWall.SetActive(false);
		transform.position = new Vector2(StatX,StatY);
		Destroy(BubbleWall);

		isGameOver = false;

		// Effect flags from a previous round are cleared so AbilityDuration restores nothing
		// stale.
		MyPlayerData.HaveShield = false;
		MyPlayerData.HaveSlow = false;
		MyPlayerData.HaveInvisibility = false;
		MyPlayerData.HaveFreeze = false;
		
		if(PlayerShield.activeSelf) {
			PlayerShield.SetActive(false);
		}

		// ActiveAbility 0 means no slot has fired yet; ProcessAbilities moves it to 1 on the first
		// fire.
		MyPlayerData.ActiveAbility = 0;
		
		// The nested >= checks reveal one icon per bought ability, e.g. AbilityCount 2 shows slots
		// 1 and 2 only.
		if(MyPlayerData.AbilityCount > 0) {
			MyPlayerData.CanUseAbility = true;
			if(MyPlayerData.AbilityCount >= 1) {

				switch (MyPlayerData.Abilities[0])
				{	
				   case "Shield":
						Ability1.sprite = AbilityShield;
						break;
				   case "Freeze":
						Ability1.sprite = AbilityFreeze;
						break;			   
				   case "Slow":
						Ability1.sprite = AbilitySlow;
						break;
				   case "Invisible":
						Ability1.sprite = AbilityInvisible;
						break;
				   default:
						break;
				}

				Ability1.gameObject.SetActive(true);
			}
			if(MyPlayerData.AbilityCount >= 2) {

				switch (MyPlayerData.Abilities[1])
				{	
				   case "Shield":
						Ability2.sprite = AbilityShield;
						break;
				   case "Freeze":
						Ability2.sprite = AbilityFreeze;
						break;			   
				   case "Slow":
						Ability2.sprite = AbilitySlow;
						break;
				   case "Invisible":
						Ability2.sprite = AbilityInvisible;
						break;
				   default:
						break;
				}

				Ability2.gameObject.SetActive(true);
			}
			if(MyPlayerData.AbilityCount >= 3) {

				switch (MyPlayerData.Abilities[2])
				{	
				   case "Shield":
						Ability3.sprite = AbilityShield;
						break;
				   case "Freeze":
						Ability3.sprite = AbilityFreeze;
						break;			   
				   case "Slow":
						Ability3.sprite = AbilitySlow;
						break;
				   case "Invisible":
						Ability3.sprite = AbilityInvisible;
						break;
				   default:
						break;
				}

				Ability3.gameObject.SetActive(true);
			}
			if(MyPlayerData.AbilityCount >= 4) {

				switch (MyPlayerData.Abilities[3])
				{	
				   case "Shield":
						Ability4.sprite = AbilityShield;
						break;
				   case "Freeze":
						Ability4.sprite = AbilityFreeze;
						break;			   
				   case "Slow":
						Ability4.sprite = AbilitySlow;
						break;
				   case "Invisible":
						Ability4.sprite = AbilityInvisible;
						break;
				   default:
						break;
				}

				Ability4.gameObject.SetActive(true);
			}
		} else {
			MyPlayerData.CanUseAbility = false;
			// With nothing bought, the panel starts sliding off screen at once.
			Hiding = true;
		}
	}
	
	void Update() {
		// Fully hidden once the right edge passes the left screen boundary (x at or below
		// -UnityXMax minus half width).
		if(transform.position.x <= -MyGameData.UnityXMax - renderer.bounds.extents.x) {
			Hiding = false;
		}
	}

	void FixedUpdate() {
		// Outside play it moves a whole unit per fixed step, so it clears the screen almost at
		// once; during play it drifts Speed (0.05) per step.
		if(Hiding && !DodgeGame.Playing) {
			transform.position = new Vector2(transform.position.x - 1,transform.position.y);
		} else if(Hiding) {
			transform.position = new Vector2(transform.position.x - Speed,transform.position.y);
		}
	}
	
	/// <summary>
	/// Keeps only the slots after ActiveAbility, moved to the front. Example: Abilities {Slow,
	/// Shield, Freeze}, AbilityCount 3, ActiveAbility 1 gives {Shield, Freeze}, AbilityCount 2,
	/// with ShieldTxt "1" and FreezeTxt "2".
	/// </summary>
	public void PrepareAbilities() {
		// Equal means every bought ability has fired, so the else branch empties the queue.
		if(MyPlayerData.ActiveAbility != MyPlayerData.AbilityCount) {
			string[] TempArray = new string[4];
			int CurrentCount = 1;
			int TempCount = 0;
			// TempCount and CurrentCount both count copied slots; CurrentCount starts at 1, hence
			// the minus one below.
			while(MyPlayerData.ActiveAbility < MyPlayerData.AbilityCount) {
				TempArray[TempCount] = MyPlayerData.Abilities[MyPlayerData.ActiveAbility];
				MyPlayerData.ActiveAbility++;
				TempCount++;
				CurrentCount++;
			}
			MyTools.ClearArray(MyPlayerData.Abilities);
			MyPlayerData.Abilities = TempArray;
			MyPlayerData.AbilityCount = CurrentCount - 1;
			MyPlayerData.ActiveAbility = 0;
			// Labels are renumbered so RedeemClick's "last bought" check matches the new order.
			for(int i = 0; i < MyPlayerData.AbilityCount; ++i) {
				switch (MyPlayerData.Abilities[i])
				{	
				   case "Shield":
						ShieldTxt.text = (i+1).ToString();
						break;
				   case "Invisible":
						InvisibleTxt.text = (i+1).ToString();
						break;
				   case "Slow":
						SlowTxt.text = (i+1).ToString();
						break;
				   case "Freeze":
						FreezeTxt.text = (i+1).ToString();
						break;
				   default:
						break;
				}
			}
		}
		else {
			MyTools.ClearArray(MyPlayerData.Abilities);
			MyPlayerData.AbilityCount = 0;
			MyPlayerData.ActiveAbility = 0;
		}
	}

	/// <summary>
	/// Advances ActiveAbility to the next slot and applies its effect. Freeze and Slow save the
	/// current mine speeds before changing them, and AbilityDuration restores from those saved
	/// values.
	/// </summary>
	void ProcessAbilities(bool UserWants) {
		if(MyGameData.AutoStart || UserWants) {
			if(MyPlayerData.AbilityCount > 0){
				// A value of 0 or less becomes 1; otherwise it steps on, e.g. 2 goes to 3.
				if(MyPlayerData.ActiveAbility <= 0) {
					MyPlayerData.ActiveAbility = 1;
				} else {
					MyPlayerData.ActiveAbility++;
				}	
				// Past the last bought slot nothing fires; ActiveAbility is left one beyond
				// AbilityCount.
				if(MyPlayerData.ActiveAbility <= MyPlayerData.AbilityCount) {

					switch (MyPlayerData.Abilities[MyPlayerData.ActiveAbility - 1])
					{	
					   case "Shield":
							MyPlayerData.HaveShield = true;
							PlayerShield.SetActive(true);
							break;
					   case "Invisible":
							MyPlayerData.HaveInvisibility = true;
							MyPlayerData.OldColor = Player.renderer.material.color;
							// The same colour at alpha 0.2 makes the player faint; OldColor keeps
							// the full colour for the restore.
							Player.renderer.material.color = new Color(MyPlayerData.OldColor.r,MyPlayerData.OldColor.g,MyPlayerData.OldColor.b,0.2f);
							// A trigger collider no longer blocks physically, so the player passes
							// through obstacles while invisible.
							Player.GetComponentInParent<CircleCollider2D>().isTrigger = true;
							break;
					   case "Freeze":
							MyPlayerData.HaveFreeze = true;
							MyGameData.OldMineSpeed = DGMineScript.Speed;
							MyGameData.OldRotSpeed = DGMineScript.RotSpeed;
							DGMineScript.Speed = 0;
							DGMineScript.RotSpeed = 0;
							break;
					   case "Slow":
							MyPlayerData.HaveSlow = true;
							MyGameData.OldMineSpeed = DGMineScript.Speed;
							MyGameData.OldRotSpeed = DGMineScript.RotSpeed;
							// Slow divides both speeds by three, e.g. a mine speed of 6 becomes 2.
							DGMineScript.Speed /= 3;
							DGMineScript.RotSpeed /= 3;
							break;
					   default:
							break;
					}

					// Only the slot now firing animates; earlier slots are stopped.
					switch (MyPlayerData.ActiveAbility)
					{	
					   case 1:
							Ability1.animation.Play();
							break;
					   case 2:
							Ability1.animation.Stop();
							Ability2.animation.Play();
							break;
					   case 3:
							Ability1.animation.Stop();
							Ability2.animation.Stop();
							Ability3.animation.Play();
							break;
					   case 4:
							Ability1.animation.Stop();
							Ability2.animation.Stop();
							Ability3.animation.Stop();
							Ability4.animation.Play();
							break;
					   default:
							break;
					}

					Player.transform.parent.audio.PlayOneShot(Player.transform.parent.audio.clip,MyGameData.FXVolume);
					Player.transform.parent.particleSystem.Play();
					// Blocks further use until AbilityDuration re-enables it.
					MyPlayerData.CanUseAbility = false;
					// Shield schedules no end, so once a Shield fires the chain does not advance
					// on its own.
					if(MyPlayerData.Abilities[MyPlayerData.ActiveAbility - 1] != "Shield") {
						Invoke("AbilityDuration",MyPlayerData.AbilitiesCoolDown);
					}
				}
			} else {
				MyPlayerData.CanUseAbility = false;
			}
		}
	}

	void AbilityDuration() {
		// Clears any pending timed call, so a direct call from game over or level complete does
		// not run this a second time later.
		CancelInvoke("AbilityDuration");
		if(MyPlayerData.HaveSlow) {
			MyPlayerData.HaveSlow = false;
			DGMineScript.Speed = MyGameData.OldMineSpeed;
			DGMineScript.RotSpeed = MyGameData.OldRotSpeed;
		}
		if(MyPlayerData.HaveFreeze) {
			MyPlayerData.HaveFreeze = false;
			DGMineScript.Speed = MyGameData.OldMineSpeed;
			DGMineScript.RotSpeed = MyGameData.OldRotSpeed;
		}
		if(MyPlayerData.HaveInvisibility) {
			MyPlayerData.HaveInvisibility = false;
			Player.renderer.material.color = MyPlayerData.OldColor;
			Player.GetComponentInParent<CircleCollider2D>().isTrigger = false;
		}
		// When the slot just fired is the last one, all icons stop and the panel slides away.
		if(MyPlayerData.ActiveAbility >= MyPlayerData.AbilityCount) {
			Ability1.animation.Stop();
			Ability2.animation.Stop();
			Ability3.animation.Stop();
			Ability4.animation.Stop();
			Hiding = true;
			MyPlayerData.CanUseAbility = false;
		} else {
			MyPlayerData.CanUseAbility = true;
		}
		
		// Chains straight to the next slot, which fires only when AutoStart is on.
		if(!isGameOver) {
			ProcessAbilities(false);
		}
	}

	/// <summary>
	/// product 1 to 4 selects Shield, Invisible, Slow or Freeze. Buying appends to the queue and
	/// labels the ability with its new slot number. Returning works only for the most recent
	/// purchase. Example: buy Slow ("1") then Shield ("2"); clicking Slow does nothing, clicking
	/// Shield refunds 5000 gems.
	/// </summary>
	public void RedeemClick(int product) {
		if(MyPlayerData.AbilityCount < MyPlayerData.Abilities.Length) {
			switch (product)
			{	
			   case 1:
					// An empty label means not yet bought, so this click buys; otherwise it tries
					// a return.
					if(ShieldTxt.text == string.Empty) {
						if(MyPlayerData.Gems >= ShieldPrice) {
							MyPlayerData.Abilities[MyPlayerData.AbilityCount] = "Shield";
							MyPlayerData.AbilityCount++;
							ShieldTxt.text = MyPlayerData.AbilityCount.ToString();
							MyTools.Log("Redeemed Shield!");
							MyPlayerData.Gems -= ShieldPrice;
							GemCountTxt.text = MyPlayerData.Gems.ToString();
							PlayKachingSound();
						} else {
							DodgeGame.MessageScreen.SetActive(true);
							MyEventManager.TriggerShowMessage("PURCHASE GEMS!");
						}
					} else if(MyPlayerData.AbilityCount != 0) {
						// Only the ability whose label equals AbilityCount (the last bought) can
						// be returned, which keeps the queue gap-free.
						if(ShieldTxt.text == MyPlayerData.AbilityCount.ToString()) {
							MyPlayerData.AbilityCount--;
							ShieldTxt.text = string.Empty;
							MyPlayerData.Abilities[MyPlayerData.AbilityCount] = null;
							MyTools.Log("Returned Shield!");
							MyPlayerData.Gems += ShieldPrice;
							GemCountTxt.text = MyPlayerData.Gems.ToString();
							PlayKachingSound();
						}
					}
					break;
			   case 2:
					if(InvisibleTxt.text == string.Empty) {
						if(MyPlayerData.Gems >= InvisiblePrice) {
							MyPlayerData.Abilities[MyPlayerData.AbilityCount] = "Invisible";
							MyPlayerData.AbilityCount++;
							InvisibleTxt.text = MyPlayerData.AbilityCount.ToString();
							MyTools.Log("Redeemed Invisibility!");
							MyPlayerData.Gems -= InvisiblePrice;
							GemCountTxt.text = MyPlayerData.Gems.ToString();
							PlayKachingSound();
						} else {
							DodgeGame.MessageScreen.SetActive(true);
							MyEventManager.TriggerShowMessage("PURCHASE GEMS!");
						}
					} else if(MyPlayerData.AbilityCount != 0) {
						if(InvisibleTxt.text == MyPlayerData.AbilityCount.ToString()) {
							MyPlayerData.AbilityCount--;
							InvisibleTxt.text = string.Empty;
							MyPlayerData.Abilities[MyPlayerData.AbilityCount] = null;
							MyTools.Log("Returned Invisibility!");
							MyPlayerData.Gems += InvisiblePrice;
							GemCountTxt.text = MyPlayerData.Gems.ToString();
							PlayKachingSound();
						}
					}
					break;
			   case 3:
					if(SlowTxt.text == string.Empty) {
						if(MyPlayerData.Gems >= SlowPrice) {
							MyPlayerData.Abilities[MyPlayerData.AbilityCount] = "Slow";
							MyPlayerData.AbilityCount++;
							SlowTxt.text = MyPlayerData.AbilityCount.ToString();
							MyTools.Log("Redeemed Slow!");
							MyPlayerData.Gems -= SlowPrice;
							GemCountTxt.text = MyPlayerData.Gems.ToString();
							PlayKachingSound();
						} else {
							DodgeGame.MessageScreen.SetActive(true);
							MyEventManager.TriggerShowMessage("PURCHASE GEMS!");
						}
					} else if(MyPlayerData.AbilityCount != 0) {
						if(SlowTxt.text == MyPlayerData.AbilityCount.ToString()) {
							MyPlayerData.AbilityCount--;
							SlowTxt.text = string.Empty;
							MyPlayerData.Abilities[MyPlayerData.AbilityCount] = null;
							MyTools.Log("Returned Slow!");
							MyPlayerData.Gems += SlowPrice;
							GemCountTxt.text = MyPlayerData.Gems.ToString();
							PlayKachingSound();
						}
					}
					break;
			   case 4:
					if(FreezeTxt.text == string.Empty) {
						if(MyPlayerData.Gems >= FreezePrice) {
							MyPlayerData.Abilities[MyPlayerData.AbilityCount] = "Freeze";
							MyPlayerData.AbilityCount++;
							FreezeTxt.text = MyPlayerData.AbilityCount.ToString();
							MyTools.Log("Redeemed Freeze!");
							MyPlayerData.Gems -= FreezePrice;
							GemCountTxt.text = MyPlayerData.Gems.ToString();
							PlayKachingSound();
						} else {
							DodgeGame.MessageScreen.SetActive(true);
							MyEventManager.TriggerShowMessage("PURCHASE GEMS!");
						}
					} else if(MyPlayerData.AbilityCount != 0) {
						if(FreezeTxt.text == MyPlayerData.AbilityCount.ToString()) {
							MyPlayerData.AbilityCount--;
							FreezeTxt.text = string.Empty;
							MyPlayerData.Abilities[MyPlayerData.AbilityCount] = null;
							MyTools.Log("Returned Freeze!");
							MyPlayerData.Gems += FreezePrice;
							GemCountTxt.text = MyPlayerData.Gems.ToString();
							PlayKachingSound();
						}
					}
					break;
			   default:
					break;
			}
		} else if(MyPlayerData.AbilityCount == MyPlayerData.Abilities.Length) {
			if(EventSystem.current.currentSelectedGameObject.GetComponentInChildren<Text>().text == "4") {
				MyPlayerData.AbilityCount--;
				EventSystem.current.currentSelectedGameObject.GetComponentInChildren<Text>().text = string.Empty;
				// The refund is chosen by the ability in the last slot, not by the button's
				// product.
				switch (MyPlayerData.Abilities[MyPlayerData.AbilityCount])
				{	
				   case "Shield":
						MyPlayerData.Gems += ShieldPrice;
						break;
				   case "Invisible":
						MyPlayerData.Gems += InvisiblePrice;
						break;
				   case "Slow":
						MyPlayerData.Gems += SlowPrice;
						break;
				   case "Freeze":
						MyPlayerData.Gems += FreezePrice;
						break;
				   default:
						break;
				}
				GemCountTxt.text = MyPlayerData.Gems.ToString();
				PlayKachingSound();
				MyPlayerData.Abilities[MyPlayerData.AbilityCount] = null;
			}
		} else {
			MyTools.Log("Player Abilities full!" + MyPlayerData.AbilityCount.ToString());
		}
	}

	void PlayKachingSound() {
		// Turns off looping on this object's AudioSource before the purchase sound plays.
		audio.loop = false;
		audio.PlayOneShot(Kaching, MyGameData.FXVolume);
	}
}
