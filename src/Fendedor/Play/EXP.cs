/*
 * On contact with a Player-tagged collider, adds point experience and plays the pickup effect.
 */
using UnityEngine;

public class EXP : Item {
	
	[SerializeField] private int point;
	
	void OnTriggerEnter2D(Collider2D c){
		if(c.tag.Equals("Player")){
			SingletonMonoBehaviourFast<GameManager>.Instance.Play.addExp(point);
			getItem();
		}
	}
}
