/*
 * Plays the level-up sequence. The character sprite is changed and anime1 runs to its end; then,
 * while anime2 plays, the white sprite alternates between prev and next at shrinking intervals.
 * When anime2 stops it waits half a second, resets the flip state and timing, shows the level-up
 * dialog and advances the character.
 */
using UnityEngine;
using System.Collections;

public class MainCharacter : Character {

	[SerializeField]private string prev;
	[SerializeField]private string next;

	[SerializeField]private bool changeFlag;

	[SerializeField]private UISprite white;
	[SerializeField]private Animation anime1;
	[SerializeField]private Animation anime2;

	[SerializeField]private float animationTime = 1.0f;

	// Use this for initialization
	void Start () {
		ChangCharacter(SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
	}

	
	void LevelUP(){
		ChangCharacter(SingletonMonoBehaviourFast<GameManager>.Instance.getChara());

		// prev comes from getChara and next from getLevel.
		prev = "white_" + SingletonMonoBehaviourFast<GameManager>.Instance.getChara();
		next = "white_" + SingletonMonoBehaviourFast<GameManager>.Instance.getLevel();

		white.spriteName = prev;
		StartCoroutine("AnimeCheck1");
	}
	
	IEnumerator AnimeCheck1(){
		anime1.gameObject.SetActive(true);
		
		while(anime1.isPlaying)yield return 0;
		
		Debug.Log("anime1 End");
		
		StartCoroutine("AnimeCheck2");
	}
	
	IEnumerator AnimeCheck2(){	
		chara.enabled = false;
		anime2.gameObject.SetActive(true);
		
		while(anime2.isPlaying){
			yield return new WaitForSeconds(animationTime);
			
			white.spriteName = changeFlag == true ? prev : next;
			changeFlag = !changeFlag;
			// Each flip divides the wait by 1.5, down to a floor of 0.075 seconds: 1.0, 0.667,
			// 0.444, 0.296, 0.198, 0.132, 0.088, then 0.075.
			animationTime /= 1.5f;
			animationTime =Mathf.Max(animationTime, 0.075f);
		}
		
		Debug.Log("anime2 End");
		
		yield return new WaitForSeconds(0.5f);
		changeFlag = false;
		
		animationTime = 1.0f;
		
		anime1.gameObject.SetActive(false);
		anime2.gameObject.SetActive(false);
		
		SingletonMonoBehaviourFast<GameManager>.Instance.dialog.ShowLevelUPDialog();
		
		SingletonMonoBehaviourFast<GameManager>.Instance.nextChara();
		
		chara.enabled = true;
	}
}
