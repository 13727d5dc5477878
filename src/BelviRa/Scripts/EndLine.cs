/*
 * A trigger that respawns floors through MoveObjects and deactivates other objects, except ones
 * tagged Ignore.
 */
using UnityEngine;

public class EndLine : MonoBehaviour {
	
	[SerializeField] private MoveObjects mObjects;
	
	private void OnTriggerEnter2D (Collider2D c) {
		if(c.tag.Equals("Floor")){
			mObjects.Respawn();
		}else if(!c.tag.Equals("Ignore")){
			c.gameObject.SetActive( false );
		}
	}
}
