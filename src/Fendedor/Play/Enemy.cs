/*
 * HeadShot hides the enemy and shows an effect where it stood.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	
	protected void HeadShot(){
		gameObject.SetActive(false);
		SingletonMonoBehaviourFast<GameManager>.Instance.Play.ShowEffect(transform.position);
	}
}
