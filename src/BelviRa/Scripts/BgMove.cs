/*
 * Moves a background transform by moveSpeed units per second in a coroutine started and stopped by
 * name, and every enable puts it back at -568 through localPositionX.
 */
using UnityEngine;
using System.Collections;

public class BgMove : MonoBehaviour {

	[SerializeField] private float moveSpeed;
	[SerializeField] private Transform myTransform;
	 
	private void OnEnable () {
		myTransform.localPositionX( -568f );
	}
	
	public void MoveStart () {
		StartCoroutine("Move");
	}
	
	public void MoveStop(){
		StopCoroutine("Move");
	}
	
	private IEnumerator Move () {
		while(true){
			myTransform.addPositionX( moveSpeed * Time.deltaTime );
			yield return 0;
		}
	}
}
