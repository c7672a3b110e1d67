/*
 * Lets the user step MaxLevel up or down with two buttons, repeating every 0.3 seconds while a
 * button stays held. Update starts Pressing when a touch has one of the buttons selected, and
 * clears everything when touches end. FixedUpdate schedules SimulatePress whenever Ready, and
 * SimulatePress applies one step and sets Ready again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TemporaryScript : MonoBehaviour {

	public Text TempTxt;

	public Button ButtonPlus;
	public Button ButtonMinus;
	/// <summary>
	/// Pressing starts false and Ready starts true.
	/// </summary>
	private bool Pressing,Ready = true;
	// Use this for initialization
	void Start () {
		TempTxt.text = MyPlayerData.MaxLevel.ToString();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0)
		{
			if(!Pressing){
				if(EventSystem.current.currentSelectedGameObject == ButtonPlus.gameObject ||
				    EventSystem.current.currentSelectedGameObject == ButtonMinus.gameObject){
					Pressing = true;
				}
			}
		}else{
			// Releasing the touch cancels any pending SimulatePress, so no step lands after
			// release.
			CancelInvoke();
			Pressing = false;
			Ready = true;
	}
	}
	void FixedUpdate(){
		if(Pressing){
			if(Input.touchCount > 0){
				if(Ready){
					Ready = false;
					Invoke("SimulatePress",0.3f);
				}
			}
		}
	}
	void SimulatePress(){
		if(EventSystem.current.currentSelectedGameObject == ButtonPlus.gameObject){
			ChangeLevel(1);
		}
		if(EventSystem.current.currentSelectedGameObject == ButtonMinus.gameObject){
			ChangeLevel(2);
		}
		CancelInvoke();
		Ready = true;
	}
	public void ChangeLevel(int direction){
		switch(direction){
			case 1:
				// The level wraps within 0 to 500: up from 500 gives 0, down from 0 gives 500.
				if(MyPlayerData.MaxLevel == 500){
					MyPlayerData.MaxLevel = 0;
				}
				else{
					MyPlayerData.MaxLevel++;
				}
				TempTxt.text = MyPlayerData.MaxLevel.ToString();
				break;
			case 2:
				if( MyPlayerData.MaxLevel == 0){
					MyPlayerData.MaxLevel = 500;
				}
				else{
					MyPlayerData.MaxLevel--;
				}
				TempTxt.text = MyPlayerData.MaxLevel.ToString();
				break;
				default:break;
			}

		// Multiples of 11 show green, e.g. 22 is green and 23 red.
		if(MyPlayerData.MaxLevel%11==0){
			TempTxt.color = Color.green;
		}else{
			TempTxt.color = Color.red;
		}
	}
}
