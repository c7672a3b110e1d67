using UnityEngine;

public class DGPowerUpShieldScript : MonoBehaviour {

	public GameObject Shadow;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter2D (Collider2D col){
		if(col.name.Equals("Player") && Shadow.activeSelf){
			MyTools.Log("Collected a PowerUp!");
			// The value 1000 marks a shield pickup, so no gem may ever be worth exactly 1000.
			MyEventManager.TriggerPlayerCollect(1000); // special value of 1000 to indicate shield, just in case we need this value to change
			Shadow.SetActive(false); // Don't show the gem
			MyTools.MakeTransparent(gameObject); // you can't really see the shield but this way all our particle effects aare the same way
			audio.PlayOneShot(audio.clip,MyGameData.FXVolume); 
			particleSystem.Play();
			// The object stays alive for one second so the sound and particles can finish;
			// collisions are not disabled in the meantime, but with the shadow off they collect
			// nothing more.
			Invoke("DestroyMe",1.0f);  // Give us time to finish playing the particle effect
		}		
	}

	void DestroyMe(){
		CancelInvoke();
		Destroy(transform.parent.gameObject);
	}
}
