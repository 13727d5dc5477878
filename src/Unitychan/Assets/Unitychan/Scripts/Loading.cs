/*
 * Plays the loading overlay's start and end animations and tells the GameManager when each one
 * finishes. The coroutines run through the CielaSpike async extension and jump to the Unity main
 * thread first, because Animation calls must run there. AutoLoading plays the start animation,
 * pauses half a second, reports, then plays the end animation.
 */
using UnityEngine;
using System.Collections;
using CielaSpike;

public class Loading : MonoBehaviour {

	[SerializeField] GameObject loadUI;


	public void AutoLoading () {
		this.StartCoroutineAsync(AutoBlocking());
	}

	public void ShowLoading () {
		this.StartCoroutineAsync(Blocking(true));
	}

	public void HideLoading () {
		this.StartCoroutineAsync(Blocking(false));
	}

	IEnumerator Blocking (bool show) {
		yield return Ninja.JumpToUnity;
		if(show) {
			GetComponent<Animation>().CrossFade("LoadStartAnimation");
			while(GetComponent<Animation>().IsPlaying("LoadStartAnimation")) {
				yield return 0;
			}
			SingletonMonoBehaviourFast<GameManager>.Instance.StartAnimeFinished();
		} else {
			GetComponent<Animation>().CrossFade("LoadEndAnimation");
			while(GetComponent<Animation>().IsPlaying("LoadEndAnimation")) {
				yield return 0;
			}
			SingletonMonoBehaviourFast<GameManager>.Instance.EndAnimeFinished();
		}
		// Returns to the background thread before the coroutine finishes.
		yield return Ninja.JumpBack;
	}

	IEnumerator AutoBlocking () {

		yield return Ninja.JumpToUnity;

		GetComponent<Animation>().CrossFade("LoadStartAnimation");
		while(GetComponent<Animation>().IsPlaying("LoadStartAnimation")) {
			yield return 0;
		}

		yield return new WaitForSeconds(0.5f);
		SingletonMonoBehaviourFast<GameManager>.Instance.StartAnimeFinished();

		GetComponent<Animation>().CrossFade("LoadEndAnimation");
		while(GetComponent<Animation>().IsPlaying("LoadEndAnimation")) {
			yield return 0;
		}
		SingletonMonoBehaviourFast<GameManager>.Instance.EndAnimeFinished();

		yield return Ninja.JumpBack;

	}
}
