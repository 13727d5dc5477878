/*
 * Adds one coin when the Player-tagged collider touches it.
 */
using UnityEngine;

public class Money : Item {
	

	void OnTriggerEnter2D (Collider2D c) {
		if(c.tag.Equals("Player")) {
			SingletonMonoBehaviourFast<GameManager>.Instance.Play.addCoin(1);
			getItem();
		}
	}




}
