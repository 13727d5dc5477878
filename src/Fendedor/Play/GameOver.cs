/*
 * Logs the name of each Enemy-tagged object that collides with it.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	
	void OnCollisionEnter2D(Collision2D c){
		if(c.gameObject.tag.Equals("Enemy")){
			Debug.Log("name : " + c.gameObject.name);
		}
	}
}
