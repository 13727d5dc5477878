/*
 * Shows the music and sound-effect state on two buttons. Start reads the GameManager flags, and
 * each button flips its flag through GameManager and displays the returned value.
 */
using UnityEngine;

public class Setting : MonoBehaviour {

	[SerializeField] private UIButton bgm;
	[SerializeField] private UIButton se;
	
	// Use this for initialization
	void Start () {
		Debug.Log ("BGM ON");
		ChangeBGM(SingletonMonoBehaviourFast<GameManager>.Instance.getBgmFlag());
		ChangeSE(SingletonMonoBehaviourFast<GameManager>.Instance.getSeFlag());
		
	}
	
	public void OnBgmButton(){
		ChangeBGM(SingletonMonoBehaviourFast<GameManager>.Instance.turnBgmFlag());
	}
	
	public void OnSeButton(){
		ChangeSE(SingletonMonoBehaviourFast<GameManager>.Instance.turnSeFlag());
	}
	
	void ChangeBGM(bool onoff){
		// A false flag shows the on sprite, and true shows off.
		if(onoff == false){
			Debug.Log ("BGM ON");
			bgm.normalSprite = "on";
		}else{
			Debug.Log ("BGM OFF");
			bgm.normalSprite = "off";
		}
	}
	
	void ChangeSE(bool onoff){
		if(onoff == false){
			Debug.Log ("SE ON");
			se.normalSprite = "on";
		}else{
			Debug.Log ("SE OFF");
			se.normalSprite = "off";
		}
	}
}
