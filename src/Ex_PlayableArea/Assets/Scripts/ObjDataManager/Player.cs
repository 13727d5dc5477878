/*
 * Controls the running character. OnEnable resets position, landing state and the sprite names for
 * the chosen character; Jump allows up to two jumps, and any solid collision lands it. Trigger
 * tags decide the rest: Damage sends the player tumbling and marks game over, Enemy gives a
 * bounce, GameOver ends the run, Fever ends fever mode, and GameClear waits for landing, plays the
 * clear animation and then calls GameEnd. After Damage, Ignore, GameOver or GameClear,
 * controllFlag blocks Jump.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {

	[SerializeField]bool controllFlag;

	[SerializeField]UISprite character;
	[SerializeField]Transform body;

	[SerializeField]UISpriteAnimation spAnime;
	[SerializeField]TweenRotation rotateAnime;

	/// <summary>
	/// 0 on the ground, 1 or 2 after jumps; Damage sets it to 3 so Jump stays blocked until Land
	/// resets it.
	/// </summary>
	[SerializeField]int jumpCount;
	[SerializeField]string jumpSpName;
	[SerializeField]Vector2 jumpPower;

	[SerializeField]GameObject dEffect;
	[SerializeField]GameObject plaster;

	[SerializeField]GameObject dust;

	[SerializeField]Animation PlayerClear;


	void OnEnable () {
		Land();
		controllFlag = true;
		transform.localPositionXY( 0f, -110f);
		body.localPositionXY( 0f, 0f);
		character.spriteName = string.Format("run{0:d2}_1", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
		jumpSpName = string.Format("twojump{0:d2}", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
		spAnime.namePrefix = string.Format("run{0:d2}_", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
	}

	public void Jump () {
		if(jumpCount >= 2 || !controllFlag) {
			return;
		}

		SingletonMonoBehaviourFast<GameManager>.Instance.JumpSE();
		dust.SetActive(false);
		jumpCount += 1;
		spAnime.enabled = false;
		GetComponent<Rigidbody2D>().velocity = jumpPower;
		// The second jump turns on the spin tween and the twojump sprite; the run animation is
		// already off.
		if(jumpCount == 2) {
			rotateAnime.enabled = true;
			character.spriteName = jumpSpName;
		}
	}

	/// <summary>
	/// Undoes the spin only if a jump happened, then restarts the dust and the run animation.
	/// </summary>
	void Land () {
		if(jumpCount > 0) {
			rotateAnime.enabled = false;
			body.rotation = Quaternion.identity;
		}
		dust.SetActive(true);
		jumpCount = 0;
		spAnime.enabled = true;
	}


	/// <summary>
	/// Any non-trigger contact counts as landing and resets jumpCount.
	/// </summary>
	void OnCollisionEnter2D (Collision2D c) {
		Land();
	}

	void OnTriggerEnter2D (Collider2D c) {
		if(c.tag.Equals("Item")) {
			// アイテム取得取得処理
			return;
		}

		if(c.tag.Equals("Damage")) {
			// Damageに当たったらゲームオーバー処理
			jumpCount = 3;
			dust.SetActive(false);
			SingletonMonoBehaviourFast<GameManager>.Instance.DamageSE();
			SingletonMonoBehaviourFast<GameManager>.Instance.Play.setGameOver();
			controllFlag = false;
			// A trigger collider no longer collides, so the body falls through the ground, and
			// releasing fixedAngle lets the impulse spin it.
			GetComponent<Collider2D>().isTrigger = true;
			GetComponent<Rigidbody2D>().fixedAngle = false;
			GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(0.5f, 2.0f), Vector2.right * 5.0f, ForceMode2D.Impulse);

			dEffect.SetActive(true);
			// Places the hit effect halfway between the hazard and the player.
			dEffect.transform.positionXY((c.gameObject.transform.position + transform.position)/2);

			Invoke("HideEffect", 0.25f);
			return;
		}

		if(c.tag.Equals("Enemy")) {
			// A stomp counts as one jump used, so one air jump remains; the bounce is jumpPower
			// divided by 1.25.
			jumpCount = 1;
			GetComponent<Rigidbody2D>().velocity = jumpPower/1.25f;
			SingletonMonoBehaviourFast<GameManager>.Instance.addKnockPlayEnemy();
			return;
		}

		if(c.tag.Equals("Ignore")) {
			//通り抜けるゾーン
			controllFlag = false;
			return;
		}

		// Ignored until the run has started. It makes the collider solid and upright again,
		// undoing the Damage changes.
		if(c.tag.Equals("GameOver") && SingletonMonoBehaviourFast<GameManager>.Instance.Play.getStartFlag()) {
			SingletonMonoBehaviourFast<GameManager>.Instance.Play.GameOver();
			controllFlag = false;
			GetComponent<Collider2D>().isTrigger = false;
			GetComponent<Rigidbody2D>().fixedAngle = true;
			body.rotation = Quaternion.identity;
			transform.rotation = Quaternion.identity;
			dEffect.SetActive(false);
			plaster.SetActive(false);
			return;
		}

		if(c.tag.Equals("Fever")) {
			SingletonMonoBehaviourFast<GameManager>.Instance.Play.FeverEnd();
			return;
		}


		if(c.tag.Equals("GameClear")) {
			// クリアゾーンに入ったらクリア処理
			controllFlag = false;
			StartCoroutine("AnimationCheck");

			SingletonMonoBehaviourFast<GameManager>.Instance.Play.GameClear();
			return;
		}
		// Any other tag is logged with the collider's name.
		Debug.Log("ERROR ERROR ERROR ERROR " + c.name);
	}

	/// <summary>
	/// Waits for jumpCount 0, which only Land sets, so the clear animation starts on the ground;
	/// afterwards it calls GameEnd.
	/// </summary>
	IEnumerator AnimationCheck () {
		while(jumpCount != 0) {
			yield return 0;
		}
		PlayerClear.Play();
		while(PlayerClear.isPlaying) {
			yield return 0;
		}
		SingletonMonoBehaviourFast<GameManager>.Instance.Play.GameEnd();
		yield break;
	}

	void HideEffect () {
		dEffect.SetActive(false);
		plaster.SetActive(true);
	}

}
