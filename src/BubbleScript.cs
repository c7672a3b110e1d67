/*
 * Spawns a bubble below the bottom edge of an orthographic camera's view and lets it rise with a
 * random speed and colour. Every half second it is pushed sideways at random, and it respawns once
 * it leaves through either side or the top. Start must run before ResetPos is useful, because it
 * computes the XPos and YPos bounds that ResetPos and Update rely on.
 */
using UnityEngine;

public class BubbleScript : MonoBehaviour {
[HideInInspector]
public bool Moving = true;
	private float Speed;
	private float Shift;

	private float XPos;
	private float YPos;

	private Color Original;

	// Use this for initialization
	void Start () {
		YPos = Camera.main.orthographicSize;
		XPos = YPos*Camera.main.aspect;
		// YPos is extended by the bubble's height, so a bubble spawns fully below the view and
		// resets only once it is fully above it.
		YPos += renderer.bounds.size.y;

		Original = renderer.material.color;
		ResetPos();
		InvokeRepeating("Blow",0.5f,0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.x<-XPos || transform.position.x>XPos){
			ResetPos();
		}
		if(transform.position.y>YPos){
			ResetPos();
		}
	}
	void FixedUpdate(){
		if(Moving){
			// Vertical speed is held between 0.7 and this bubble's Speed, so Speed (0.7 to 1.5) is
			// also its top rising speed.
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x,Mathf.Clamp(rigidbody2D.velocity.y,0.7f,Speed));
		}
		else if(rigidbody2D.velocity != Vector2.zero){
			rigidbody2D.velocity = Vector2.zero;
		}
	}
	private void Blow(){
		Shift = Random.Range(1.0f,3.0f);
		// The int range gives 1 to 10, so 6 to 10 (half the draws) push right and 1 to 5 push
		// left.
		if(Random.Range(1,11) > 5)
			rigidbody2D.AddForce(Vector2.right*Shift);
		else
			rigidbody2D.AddForce(-Vector2.right*Shift);
	}

	public void ResetPos(){
		Speed = Random.Range(0.7f,1.5f);
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.velocity = Vector2.up*Speed;
		transform.position = new Vector2(Random.Range(-XPos,XPos),-YPos); 

		// The int overload of Random.Range excludes its upper bound, so RandomColor is 1 to 9, each
		// case is reachable and default never runs.
		int RandomColor = Random.Range(1,10);
		switch(RandomColor){
		case 1:
			renderer.material.color = Color.blue;
			break;
		case 2:
			renderer.material.color = Color.red;
			break;
		case 3:
			renderer.material.color = Color.yellow;
			break;
		case 4:
			renderer.material.color = Color.green;
			break;
		case 5:
			renderer.material.color = Color.cyan;
			break;
		case 6:
			renderer.material.color = Color.magenta;
			break;
		case 7:
			renderer.material.color = Original;
			break;
		case 8:
			renderer.material.color = new Color(1f,0.5f,0f,1f); //orange
			break;
		case 9:
			renderer.material.color = new Color(0.6f,0f,1f,1f); //purple
			break;
		default:
			break;
		}
	}
}
