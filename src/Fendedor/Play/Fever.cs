/*
 * Player contact adds fever through GameManager, then runs the pickup effect.
 */
using UnityEngine;

public class Fever : Item {
	
	void OnTriggerEnter2D(Collider2D c){
		if(c.tag.Equals("Player")){
			SingletonMonoBehaviourFast<GameManager>.Instance.Play.addFever();
			getItem();
		}
	}
}
