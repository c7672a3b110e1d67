using UnityEngine;

public class DGGemsScript : MonoBehaviour {

	public GameObject Shadow;
	public AudioClip CollectSound1;
	public AudioClip CollectSound2;
	public AudioClip CollectSound3;
	public AudioClip FoundMeSound;
	public Sprite Plus1;
	public Sprite Plus3;
	public Sprite Plus5;
	public Sprite Plus10;
	public SpriteRenderer SpriteText;
	public bool SecretEnemy;

    int Value;
	bool Blinking;
	bool GemShowing = true;
	bool TextMovingUp;
	static Color32 GemBlue = new Color32(0,200,255,255);
	static Color32 GemGreen = new Color32(0,255,0,255);
	static Color32 GemPink = new Color32(255,0,255,255);
	static Color32 GemSpecial = new Color32(255,200,0,255);

	void OnDestroy ()
	{
		MyEventManager.OnGameOver -=  HandleOnGameOver;
		MyEventManager.OnLevelComplete -= HandleOnLevelComplete;
	}

	void Awake ()
	{
		MyEventManager.OnGameOver +=  HandleOnGameOver;
		MyEventManager.OnLevelComplete += HandleOnLevelComplete;
	}


	void HandleOnLevelComplete ()
	{
		CancelInvoke();
        Blinking = false;
	}


	void HandleOnGameOver ()
	{
		CancelInvoke();
        Blinking = false;
	}

	// Use this for initialization
	void Start () {
		// Random.Range with ints excludes the max, so this is 0..10: 5/11 pink +1, 3/11 blue +3,
		// 2/11 green +5, 1/11 special +10.
		int RandomValue = Random.Range(0,11);
		// Randomize the color and value
		if(RandomValue >= 0 && RandomValue <= 4){
			renderer.material.color = GemPink;
			particleSystem.startColor = GemPink;
			Value = 1;
			SpriteText.sprite = Plus1;
			SpriteText.color = GemPink;
		}
		if(RandomValue >= 5 && RandomValue <= 7){
			renderer.material.color = GemBlue;
			particleSystem.startColor = GemBlue;
			Value = 3;
			SpriteText.sprite = Plus3;
			SpriteText.color = GemBlue;
		}
		if(RandomValue >= 8 && RandomValue <= 9){
			renderer.material.color = GemGreen;
			particleSystem.startColor = GemGreen;
			Value = 5;
			SpriteText.sprite = Plus5;
			SpriteText.color = GemGreen;
		}
		if(RandomValue == 10){
			renderer.material.color = GemSpecial;
			particleSystem.startColor = GemSpecial;
			Value = 10;
			SpriteText.sprite = Plus10;
			SpriteText.color = GemSpecial;
		}
		// The score text stays hidden until the gem is collected, when OnTriggerEnter2D turns it
		// on again.
		if(SpriteText.gameObject.activeSelf){
			SpriteText.gameObject.SetActive(false);
		}

		// Bonus-level gems never blink or expire; otherwise a gem lives 3s, then blinks for 2s
		// before being destroyed.
		if (!MyGameData.isBonusLevel){
			Invoke("BlinkGem",3.0f);
		}
	}

	/// <summary>
	/// Start blinking the gem before it gets destroyed  
	/// </summary>
	void BlinkGem(){
		// The blink flips visibility every 0.1s, so over 2s the gem toggles about 20 times.
		CancelInvoke("BlinkGem");
        Blinking = true;
        InvokeRepeating("GemBlinking",0.1f,0.1f);
        Invoke("DestroyGem",2.0f);
	}

	/// <summary>
	/// Blinks the gem before getting destroyed
	/// </summary>
	void GemBlinking(){
        // Blinking is cleared by collection, game over or level complete, so the repeating invoke
        // stops itself on the next tick.
        if(Blinking){
		    ShowGem(!GemShowing);
        }else{
            CancelInvoke("GemBlinking");    
        }
	}

	/// <summary>
	/// Destroys the gem after blinking expires 
	/// </summary>
	void DestroyGem(){
		CancelInvoke("DestroyGem");
		Blinking = false;
		ShowGem(false);
		// The gem sits under a parent object, and the parent is destroyed so the shadow and text
		// go with it.
		Destroy(transform.parent.gameObject);
	}

	// Update is called once per frame
	void Update () {

	}


	void FixedUpdate()
	{
		// Move the Text up
		if(TextMovingUp){
			// Runs per physics step: at 0.02 alpha per step the text fades out in 50 steps.
			SpriteText.gameObject.transform.position = new Vector2(SpriteText.gameObject.transform.position.x,SpriteText.gameObject.transform.position.y + 0.01f);
			SpriteText.color = new Color(SpriteText.color.r,SpriteText.color.g,SpriteText.color.b,SpriteText.color.a - 0.02f);
		}
	}

	/// <summary>
	/// Shows the gem. Wrapped in a function so it can be called by the blinker
	/// </summary>
	/// <param name="status">If set to <c>true</c> status.</param>
	void ShowGem(bool status){
		if(status){
			renderer.material.color = new Color(renderer.material.color.r,renderer.material.color.g,renderer.material.color.b,1.0f);
			Shadow.SetActive(true);
			GemShowing = true;
		}else{
			renderer.material.color = new Color(renderer.material.color.r,renderer.material.color.g,renderer.material.color.b,0.0f);
			Shadow.SetActive(false);
			GemShowing = false;
		}
	}

	/// <summary>
	/// Collision Detection
	/// </summary>
	/// <param name="col">Col.</param>
	void OnTriggerEnter2D (Collider2D col){
		// we only want to do collision detection if we are showing the gem 
		// While the gem is blinking we want to be able to collect it but other wise when the gem is flashing more so you can't tell when it is visible
		if(GemShowing || Blinking){
			// Triggers compare by object name, so the player object must be named exactly
			// "Player".
			if(col.name.Equals("Player")){ // All collison are going to the Player
				if(!SecretEnemy){
					// The gem is hidden but kept alive for one second so its sound and particles
					// can finish.
					ShowGem(false); // So we can collect multiple gems at once we will hide this gem
					Blinking = false;
					// This also cancels the pending BlinkGem and DestroyGem, so only DestroyMe
					// removes the gem.
					CancelInvoke(); // Cancel invokes from this gem
					MyEventManager.TriggerPlayerCollect(Value);
					// Pick a random sounds between all the sounds
					int RandomSound = Random.Range(1,4);
					switch(RandomSound){
						case 1:
							audio.clip = CollectSound1;
							break;
						case 2:
							audio.clip = CollectSound2;
							break;
						case 3:
							audio.clip = CollectSound3;
							break;
						default:
							break;
					}
					if(!SpriteText.gameObject.activeSelf){
						SpriteText.gameObject.SetActive(true);
					}
					TextMovingUp = true;
					audio.PlayOneShot(audio.clip,MyGameData.FXVolume);
					particleSystem.Play();
					Invoke("DestroyMe",1.0f); // Give us time to finish playing the particle effect
				}else{ // Found the Secret enemy
					// A secret enemy ends the game and spawns a mine at its own position instead
					// of giving points.
					audio.loop = false;
					audio.PlayOneShot(FoundMeSound,MyGameData.FXVolume);
					MyEventManager.TriggerGameOver();
 					GameObject tmpMines =  Instantiate(Resources.Load("Mines")) as GameObject;
 					tmpMines.transform.position = transform.position;
				}
			}
		}
	}

	/// <summary>
	/// Destroys the GameObject we are attached too.
	/// </summary>
	void DestroyMe(){
		CancelInvoke();
		Destroy(transform.parent.gameObject);
	}
}
