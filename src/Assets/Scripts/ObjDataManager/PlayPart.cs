/*
 * Runs one play session. On enable it resets the counters, shows the player and the character
 * sprites, and then either shows the how-to frame with black bands or, in debug mode, starts at
 * once. Closing the how-to plays the start animation and then calls GameStart, which sets
 * startFlag and fires the move-start delegate that Awake builds for the background and
 * MoveObjects. Clear, game over, pause and fever each stop or change that movement or
 * Time.timeScale, and GameClear and GameOver do nothing until startFlag is set. Game over calls
 * GameEnd two seconds after its animation, and GameEnd asks the GameManager to load the result
 * screen.
 */
using UnityEngine;
using System.Collections;

public class PlayPart : MonoBehaviour {

	
	/// <summary>
	/// When set, OnEnable skips the how-to frame and the start animation and calls GameStart
	/// directly.
	/// </summary>
	[SerializeField] bool debugMode;
	[SerializeField] public GameObject player;
	/// <summary>
	/// Gates GameClear and GameOver; only GameStart sets it, and BackHome and OnEnable clear it.
	/// </summary>
	bool startFlag;
	/// <summary>
	/// Passed to the GameManager's ShowResult, so it decides whether the result screen treats the
	/// run as cleared.
	/// </summary>
	bool clearFlag;
	/// <summary>
	/// Set through setGameOver when the player is hit; it stops addFever from counting any further.
	/// </summary>
	bool overFlag;

	[SerializeField] Number exp;
	[SerializeField] Number coin;
	[SerializeField] UISprite name;
	[SerializeField] UISprite chara;
	[SerializeField] UISprite fever;

	/// <summary>
	/// Running experience and coin totals for this run, reset in OnEnable; ShowResult leaves them
	/// in place so the result screen can read them.
	/// </summary>
	[HideInInspector] public int eCount;
	[HideInInspector] public int cCount;
	/// <summary>
	/// Coins added on each ShowEffect call, fetched again from the GameManager every time the part
	/// is enabled.
	/// </summary>
	[HideInInspector] public int knockCoin;

	/// <summary>
	/// Fever pickups collected; the third one starts fever mode, and FeverEnd sets it back to 0.
	/// </summary>
	[SerializeField] int fCount;

	[SerializeField] GameObject mainUI;
	[SerializeField] GameObject blackBand;
	[SerializeField] GameObject bgMove;
	[SerializeField] GameObject dim;
	[SerializeField] MoveObjects mo;


	[SerializeField] GameObject howToFrame;
	[SerializeField] GameObject pFrame;
	[SerializeField] CameraControll cc;

	/// <summary>
	/// Saved by Pause and restored by Resume, so a pause during fever returns to 1.3 rather than 1.
	/// </summary>
	float tempTimeScale;
	OnMoveStart onMoveStart;
	OnMoveStop onMoveStop;

	[SerializeField] Animation gameFever;
	[SerializeField] Animation gameClear;
	[SerializeField] Animation gameOver;

	[SerializeField] GameObject loading;

	[SerializeField] BoxCollider backHomeBox;
	[SerializeField] UIButton backHomeBtn;

	delegate void OnMoveStart ();
	delegate void OnMoveStop ();


	/// <summary>
	/// Builds each multicast delegate once, so every start or stop drives the background and
	/// MoveObjects together; it must run before OnEnable can reach GameStart.
	/// </summary>
	void Awake () {
		BgMove bmv = bgMove.GetComponent<BgMove>();
		onMoveStart = bmv.MoveStart;
		onMoveStart += mo.MoveStart;
		onMoveStop = bmv.MoveStop;
		onMoveStop += mo.MoveStop;
	}

	void OnEnable () {

		// BackHome deactivates the player, so it is turned back on here for the next run.
		if(!player.activeSelf) {
			player.SetActive(true);
		}
		if(SingletonMonoBehaviourFast<GameManager>.Instance.tutorialFlag) {
			backHomeBox.enabled = false;
		} else {
			backHomeBox.enabled = true;
		}
		backHomeBtn.OnEnabled();

		startFlag = false;
		clearFlag = false;
		overFlag = false;

		eCount = 0;
		cCount = 0;
		fCount = 0;

		knockCoin = SingletonMonoBehaviourFast<GameManager>.Instance.getKnockBonus();

		// For character 3 these become playname_03 and playchara_03, because d2 pads the number to
		// two digits.
		name.spriteName = string.Format("playname_{0:d2}", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
		chara.spriteName = string.Format("playchara_{0:d2}", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());

		if(!debugMode) {
			mainUI.SetActive(false);
			blackBand.SetActive(true);
			blackBand.transform.FindChild("Top").localPositionY(-2f);
			blackBand.transform.FindChild("Bottom").localPositionY(2f);
			howToFrame.SetActive(true);
		} else {
			GameStart();
		}
	}


	void HideHowTo () {
		howToFrame.SetActive(false);
		StartCoroutine("StartAnimeCheck");
	}

	/// <summary>
	/// Plays StartAnimation at the end of the frame, fires the animal sound 1.25 seconds in, then
	/// polls every frame until the animation stops before starting the game.
	/// </summary>
	IEnumerator StartAnimeCheck () {

		yield return new WaitForEndOfFrame();
		GetComponent<Animation>().Play("StartAnimation");
		yield return new WaitForSeconds(1.25f);
		SingletonMonoBehaviourFast<GameManager>.Instance.AnimalSE();

		while(GetComponent<Animation>().IsPlaying("StartAnimation")) {
			yield return 0;
		}
		GameStart();
		yield break;
	}

	void GameStart () {
		SingletonMonoBehaviourFast<GameManager>.Instance.ChangeGameBGM();
		mainUI.SetActive(true);
		blackBand.SetActive(false);
		cc.MoveOk();
		mo.GameStart();
		onMoveStart();
		startFlag = true;
	}

	

	/// <summary>
	/// Ignored before GameStart. It records the clear and stops movement but does not call GameEnd;
	/// the player's clear coroutine does that.
	/// </summary>
	public void GameClear () {
		if(!startFlag)
			return;

		clearFlag = true;

		onMoveStop();
		gameClear.gameObject.SetActive(true);
		StartCoroutine("GameClearAnimationCheck");
	}

	IEnumerator GameClearAnimationCheck () {
		SingletonMonoBehaviourFast<GameManager>.Instance.ClearSE();
		gameClear.Play();

		while(gameClear.isPlaying) {
			yield return 0;
		}

		yield break;
	}



	/// <summary>
	/// Leaves clearFlag false, so the result screen reports a failed run.
	/// </summary>
	public void GameOver () {
		if(!startFlag)
			return;

		onMoveStop();
		gameOver.gameObject.SetActive(true);
		StartCoroutine("GameOverAnimationCheck");
	}

	IEnumerator GameOverAnimationCheck () {

		SingletonMonoBehaviourFast<GameManager>.Instance.GameOverSE();
		gameOver.Play();

		while(gameOver.isPlaying) {
			yield return 0;
		}
		// Invoke counts scaled time, so the two-second delay follows Time.timeScale.
		Invoke("GameEnd", 2f);

		yield break;
	}

	public void GameEnd () {
		SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStart(ShowResult);
	}

	/// <summary>
	/// Resets the display counters and the fever state, so time scale is back to 1 before the
	/// results appear; eCount and cCount are kept for Result.
	/// </summary>
	void ShowResult () {
		exp.setCount(0);
		coin.setCount(0);
		fever.spriteName = "count_fever" + 0;
		gameClear.gameObject.SetActive(false);
		gameOver.gameObject.SetActive(false);
		FeverEnd();
		SingletonMonoBehaviourFast<GameManager>.Instance.ShowResult(clearFlag);
	}


	void Pause () {

		// Pausing is refused once either end animation object is active.
		if(gameOver.gameObject.activeSelf || gameClear.gameObject.activeSelf) {
			return;
		}

		SingletonMonoBehaviourFast<GameManager>.Instance.PauseBGM();

		tempTimeScale = Time.timeScale;
		Time.timeScale = 0.0f;
		pFrame.SetActive(true);
		onMoveStop();
	}

	void Resume () {
		Time.timeScale = tempTimeScale;
		SingletonMonoBehaviourFast<GameManager>.Instance.ResumeBGM();
		pFrame.SetActive(false);
		onMoveStart();
	}

	/// <summary>
	/// Does nothing during the tutorial. Otherwise it tears the run down: clearing startFlag makes
	/// any late clear or game-over call a no-op, and time scale is reset to 1 even from a pause or
	/// from fever.
	/// </summary>
	public void BackHome () {

		if(SingletonMonoBehaviourFast<GameManager>.Instance.tutorialFlag) {
			return;
		}

		player.SetActive(false);
		startFlag = false;
		Time.timeScale = 1.0f;
		pFrame.SetActive(false);
		exp.setCount(0);
		coin.setCount(0);
		fever.spriteName = "count_fever" + 0;
		// dim is only switched on by FeverStart, which runs at a count of 3.
		if(fCount >= 3) {
			dim.SetActive(false);
		}
		SingletonMonoBehaviourFast<GameManager>.Instance.HideAdfuriBannerCenter();
		SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStartAuto(SingletonMonoBehaviourFast<GameManager>.Instance.BackHome);
	}


	public bool getStartFlag () {
		return startFlag;
	}

	public void setGameOver () {
		overFlag = true;
	}

	public void ShowEffect (Vector2 vec) {
		mo.CreateEffect(vec);
		addCoin(knockCoin);
	}

	/// <summary>
	/// Plays the same coin sound as addCoin; three calls of addExp(1) display 3.
	/// </summary>
	public void addExp (int count) {
		SingletonMonoBehaviourFast<GameManager>.Instance.CoinSE();
		eCount += count;
		exp.setCount(eCount);
	}

	public void addCoin (int count) {
		SingletonMonoBehaviourFast<GameManager>.Instance.CoinSE();
		cCount += count;
		coin.setCount(cCount);
	}

	/// <summary>
	/// Only the third pickup starts fever; later ones raise fCount past 3 without restarting it,
	/// while the sprite stays capped at count_fever3.
	/// </summary>
	public void addFever () {
		
		if(overFlag) {
			return;
		}

		fCount += 1;
		SingletonMonoBehaviourFast<GameManager>.Instance.PieSE();
		setFeverCount();
		if(fCount == 3) {
			FeverStart();
		}
	}

	void setFeverCount () {
		fever.spriteName = "count_fever" + Mathf.Min(3, fCount);
	}

	void FeverStart () {

		// Speeds the whole game to 1.3 times normal until FeverEnd or BackHome sets it back.
		Time.timeScale = 1.3f;
		mo.FeverModeStart();
		dim.SetActive(true);
		gameFever.gameObject.SetActive(true);
		StartCoroutine("FeverAnimationCheck");
	}

	IEnumerator FeverAnimationCheck () {

		SingletonMonoBehaviourFast<GameManager>.Instance.FeverSE();
		gameFever.Play();

		while(gameFever.isPlaying) {
			yield return 0;
		}
		gameFever.gameObject.SetActive(false);

		yield break;
	}


	/// <summary>
	/// Called from ShowResult and when the player enters a Fever-tagged trigger.
	/// </summary>
	public void FeverEnd () {
		Time.timeScale = 1f;
		fCount = 0;
		mo.FeverModeEnd();
		setFeverCount();
		dim.SetActive(false);
	}


}
