using UnityEngine;
using System.Collections.Generic;

public class DGMineScript : MonoBehaviour {

	public GameObject Shadow;
	/// <summary>
	/// Speed, Moving and RotSpeed are static, so every mine shares them and one mine stopping stops
	/// them all.
	/// </summary>
	public static float Speed;
	public static bool Moving;
	public static float RotSpeed;
	bool RotRight;
	public AudioClip PopSound;
	public AudioClip HitSound;
	static Dictionary<string,int> hc;

	void OnDestroy ()
	{
		MyEventManager.OnGameMoving -= HandleOnGameMoving;
		MyEventManager.OnLevelComplete -= HandleOnLevelComplete;
	}

	void Awake ()
	{
		MyEventManager.OnGameMoving +=  HandleOnGameMoving;
		MyEventManager.OnLevelComplete += HandleOnLevelComplete;
	}

	void HandleOnLevelComplete ()
	{
		Moving = false;
	}


	void HandleOnGameMoving ()
	{
		// Each mine picks its spin direction and a random start velocity, which FixedUpdate then
		// scales to Speed.
		if(Random.value > 0.5f){
			RotRight = true;
		}else{
			RotRight = false;
		}
		rigidbody2D.velocity = new Vector2(Random.Range(-1.0f,1.0f),Random.Range(-1.0f,1.0f));
		Moving = true;
	}

	// Use this for initialization
	void Start () {
		RotSpeed = 5.0f;
	}
	
	// Update is called once per frame
	void Update () {
		Shadow.transform.rotation = Quaternion.Euler(0,0,0);
	}

	/// <summary>
	/// Rotates the Enemy (Mine)
	/// </summary>
	void FixedUpdate(){
		if(Moving){
            // Need to check velocity since this object can become stuck and never revieve a collision event because it was stopped while touching something else
			if(rigidbody2D.velocity == Vector2.zero){
				rigidbody2D.velocity = new Vector2(Random.Range(-1.0f,1.0f),Random.Range(-1.0f,1.0f));
			}else if(rigidbody2D.velocity.magnitude != Speed){
 				// Exact float inequality means this renormalizes on almost every step, keeping the
 				// speed at Speed after every bounce.
 				rigidbody2D.velocity = Speed * rigidbody2D.velocity.normalized; // keeps us consistant with the game speed
			}
			if(RotRight){
				rigidbody2D.rotation -= RotSpeed;
			}else{
				rigidbody2D.rotation += RotSpeed;
			}
		}else{
			if(rigidbody2D.velocity != Vector2.zero){ // Stop movement
				rigidbody2D.velocity = Vector2.zero;
			}
		}
	}

	/// <summary>
	/// Collisions Detection
	/// </summary>
	/// <param name="col">Col.</param>
	void OnCollisionEnter2D(Collision2D col){
		if(col.gameObject.name == "Player"){
			if(!MyPlayerData.HaveShield){ // Enemy hit player, but user didn't have shield
				audio.loop = false;
				audio.PlayOneShot(PopSound,MyGameData.FXVolume);
				if(!MyGameData.isTutorial){
					// In the tutorial, mines keep moving after a hit.
					Moving = false;
				}
				MyEventManager.TriggerGameOver(); // End the Game
			}
		}else if(col.gameObject.name == "Player Shield"){ // Enemy hit Shield
			// ShieldBlinking blocks repeated hits from the same contact until it is cleared.
			if(MyPlayerData.HaveShield && !MyPlayerData.ShieldBlinking){ // Player had a shield setup we don't want to multiple collisions
				MyPlayerData.ShieldBlinking = true; // Setup
				MyEventManager.TriggerHitEvent(gameObject,col.gameObject);	
			}
		}else{ // Hit the side walls
			switch(col.gameObject.name){
				case "Top Wall":
					// When the bounce has little sideways speed, a random sideways part is added
					// so the mine doesn't bounce straight back and forth.
					if(Mathf.Abs(col.relativeVelocity.x) >= 0.5f){ // Make reflection look more natural
						rigidbody2D.velocity = new Vector2(col.relativeVelocity.x,-col.relativeVelocity.y);
					}else{
						rigidbody2D.velocity = new Vector2(Random.Range(-1.0f,1.0f),-col.relativeVelocity.y);
					}
					// The spin direction is set from the new travel direction so the rotation
					// looks like it rolls off the wall.
					if(rigidbody2D.velocity.x > 0){
						RotRight = false;
					}else{ 
						RotRight = true;
					}
					break;
				case "Bottom Wall":
					if(Mathf.Abs(col.relativeVelocity.x) >= 0.5f){
						rigidbody2D.velocity = new Vector2(col.relativeVelocity.x,-col.relativeVelocity.y);
					}else{
						rigidbody2D.velocity = new Vector2(Random.Range(-1.0f,1.0f),-col.relativeVelocity.y);
					}
					if(rigidbody2D.velocity.x > 0){
						RotRight = true;
					}else{
						RotRight = false;
					}
					break;
				case "Right Wall":
					if(Mathf.Abs(col.relativeVelocity.y) >= 0.5f){
						rigidbody2D.velocity = new Vector2(-col.relativeVelocity.x,col.relativeVelocity.y);
					}else{
						rigidbody2D.velocity = new Vector2(-col.relativeVelocity.x, Random.Range(-1.0f,1.0f));
					}
					if(rigidbody2D.velocity.y > 0){
						RotRight = true;
					}else{
						RotRight = false;
					}
					break;
				case "Left Wall":
					if(Mathf.Abs(col.relativeVelocity.y) >= 0.5f){
						rigidbody2D.velocity = new Vector2(-col.relativeVelocity.x,col.relativeVelocity.y);
					}else{
						rigidbody2D.velocity = new Vector2(-col.relativeVelocity.x, Random.Range(-1.0f,1.0f));
					}
					if(rigidbody2D.velocity.y > 0){ 
						RotRight = false;
					}else{
						RotRight = true;
					}
					break;
				default:
					break;
			}
			audio.loop = false;
			audio.PlayOneShot(HitSound,MyGameData.FXVolume);
		}
	}
}
