/*
 * Runs a tappable home-screen enemy. After each enable it waits 0.25 seconds, then MoveEnemy
 * tweens it linearly for 6 seconds to a random point inside the GameManager bounds, and Complete
 * schedules the next move 1.5 seconds later. OnTap and OnTapT stop that loop, show the end sprite,
 * and play the hide animation with a coin effect, then deactivate the object when the animation
 * ends. The two differ only in which coin effect they create.
 */
using UnityEngine;
using System.Collections;

public class TapEnemy : MonoBehaviour {
	
	public int type;
	
	[SerializeField] private Transform myTrans;

	[SerializeField] private Transform childTrans;
	[SerializeField] private CircleCollider2D circle;
	[SerializeField] private SpriteRenderer spr;
	[HideInInspector] private Sprite endSp;
	
	[SerializeField] private UI2DSpriteAnimation anime;
	
	[SerializeField] private Animation hide;
	
	/// <summary>
	/// Reconfigures a reused enemy: sp1 and sp2 become the two animation frames, so anime.frames
	/// needs at least two slots, and sp3 is kept for the tapped state.
	/// </summary>
	public void ChangeType(int tp, Vector2 center, Sprite sp1, Sprite sp2, Sprite sp3, int rate){
		
		type = tp;
		circle.offset = center;
		circle.radius = 40;
		
		spr.sprite = sp1;
		anime.frames[0] = sp1;
		anime.frames[1] = sp2;
		endSp = sp3;
		
		anime.framesPerSecond = rate;
		
		childTrans.setScaleXY(100);
	}
	
	void OnEnable(){
		anime.enabled = true;
		circle.enabled = true;
		spr.color = Color.white;

		Invoke("MoveEnemy", 0.25f);
	}
	
	/// <summary>
	/// Stops the pending move and the running tween so a hidden enemy stays put.
	/// </summary>
	void OnDisable(){
		CancelInvoke("MoveEnemy");
		iTween.Stop(gameObject);
	}
	
	void OnTap(){
		anime.enabled = false;
		CancelInvoke("MoveEnemy");
		iTween.Stop(gameObject);
		
		spr.sprite = endSp;
		
		StartCoroutine("OnHide");
	}
	
	IEnumerator OnHide(){
		hide.CrossFade("EnemyHide");
		
		SingletonMonoBehaviourFast<GameManager>.Instance.Home.CreateCoinEffect(transform.position);
		while(hide.IsPlaying("EnemyHide"))yield return 0;
		
		gameObject.SetActive(false);
	}	
	
	void OnTapT(){
		anime.enabled = false;
		CancelInvoke("MoveEnemy");
		iTween.Stop(gameObject);
		
		spr.sprite = endSp;
		
		StartCoroutine("OnHideT");
	}
	
	IEnumerator OnHideT(){
		hide.CrossFade("EnemyHide");

		
		SingletonMonoBehaviourFast<GameManager>.Instance.Home.CreateCoinEffectT(transform.position);
		while(hide.IsPlaying("EnemyHide"))yield return 0;	
		
		gameObject.SetActive(false);
	}

	void MoveEnemy(){
		float x = UnityEngine.Random.Range(SingletonMonoBehaviourFast<GameManager>.Instance.LeftX, SingletonMonoBehaviourFast<GameManager>.Instance.RightX);
		float y = UnityEngine.Random.Range(SingletonMonoBehaviourFast<GameManager>.Instance.BottomY, SingletonMonoBehaviourFast<GameManager>.Instance.TopY);
		
		if(x > myTrans.position.x){
			myTrans.turnRotateY(true);
		}else{
			myTrans.turnRotateY(false);
		}
		
		iTween.MoveTo(gameObject, iTween.Hash("x", x, "y", y, "z", y, "time", 6.0f, "oncomplete", "Complete", "easetype", iTween.EaseType.linear));
	}
	
	void Complete(){
		Invoke("MoveEnemy", 1.5f);
	}
	
	
}
