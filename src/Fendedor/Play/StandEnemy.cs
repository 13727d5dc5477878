/*
 * Stationary enemy that calls HeadShot when a Player-tagged collider enters.
 */
using UnityEngine;

public class StandEnemy : Enemy {

	void OnTriggerEnter2D(Collider2D c){
		if(c.tag.Equals("Player")){
			HeadShot();
		}
	}
}
