/*
 * Moves the camera only upward with the player: each LateUpdate eases myTrans toward half of the
 * player's rise above its starting height, and flag freezes this from disable until MoveOk clears
 * it.
 */
using UnityEngine;

public class CameraControll : MonoBehaviour {

	[SerializeField] private Transform Player;
	[SerializeField] private Transform myTrans;
	[SerializeField] private float fixY;
	[SerializeField] private float playerY;
	[SerializeField] private bool flag;
	
	private void Start () {
		fixY = Player.localPosition.y;
	}
	
	private void OnDisable(){
		flag = true;
		myTrans.localPositionY( 2f );
	}
	
	public void MoveOk(){
		flag = false;
	}
	
	private void LateUpdate () {
		playerY = Player.localPosition.y - fixY;
		if(playerY <= 0 || flag) return;
		myTrans.localLerpMoveY( playerY/2 );
	}
}
