/*
 * Each enable starts a per-frame check that deactivates the object once anime stops playing.
 */
using UnityEngine;
using System.Collections;

public class EnemyOut : MonoBehaviour {
	
	[SerializeField] private Animation anime;
	
	void OnEnable(){
		StartCoroutine(AnimationCheck());
	}
	
	IEnumerator AnimationCheck(){
		while(anime.isPlaying)yield return 0;
		
		gameObject.SetActive(false);
	}
}
