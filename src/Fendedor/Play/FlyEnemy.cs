/*
 * Half a second after enabling, moves every 0.032 seconds by moveSpeed scaled to that step. Player
 * contact triggers HeadShot, and disabling cancels the movement.
 */
using UnityEngine;

public class FlyEnemy : Enemy {
	
	[SerializeField] private Transform myTrans;
	[SerializeField] private Vector2 moveSpeed;
	
	void OnEnable(){
		InvokeRepeating("Move", 0.5f, 0.032f);
	}
	
	void OnDisable(){
		CancelInvoke();
	}
	
	void Move(){
		myTrans.Translate(moveSpeed * 0.032f);
	}
	
	void OnTriggerEnter2D(Collider2D c){
		if(c.tag.Equals("Player")){
			HeadShot();
		}
	}
}
