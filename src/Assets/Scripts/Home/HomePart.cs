/*
 * Runs the home screen: it handles taps on coins and enemies, shows coin and experience totals,
 * animates the experience bar and starts level-ups, steps through the tutorial, and keeps a
 * five-slot life counter. Settings come from GameManager in Awake, and again when a fever item
 * appears. Two countdowns tick once a second through InvokeRepeating, which is called by method
 * name, so every InvokeRepeating, CancelInvoke and IsInvoking string must match the method name
 * exactly. The life countdown restores one life each time it runs out. The enemy countdown starts
 * an outbreak of enemies when it reaches zero. A timestamp is saved when the object is disabled or
 * the app is paused. It is read back in LoadingEnd, OnEnable or on resume, and the time spent away
 * is taken off both countdowns.
 */
using UnityEngine;
using System.Collections;
using System;

public class HomePart : MonoBehaviour {

	[SerializeField] 
	private Camera						mainCamera;
	[SerializeField] 
	private GameObject					main;
	[SerializeField] 
	private GameObject					sub;
	[SerializeField] 
	private GameObject					homeObj;
	[SerializeField] 
	private GameObject					rightUI;
	[SerializeField] 
	private GameObject					leftUI;
	[SerializeField] 
	private GameObject					leftBtn;
	[SerializeField] 
	private GameObject					startBtn;
	[SerializeField] 
	private GameObject					osusumeBtn2;
	
	//Exp
	[SerializeField] private int		tempExp;
	[SerializeField] 
	private UISprite					expBar;
	[SerializeField] 
	private UISprite					osusumeBtn;
	[SerializeField] 
	private UISprite					level;
	[SerializeField] 
	private Number						numer;
	[SerializeField] 
	private Number						denom;
	
	//Coin
	[SerializeField] 
	private Number						myCoin;
	[SerializeField] 
	private Transform					effects;
	[SerializeField] 
	private GameObject					smokeEffect;
	[SerializeField] 
	private GameObject					coinCreateEffect;
	[SerializeField] 
	private GameObject					coinGetEffect;
	[SerializeField] 
	private GameObject[]				feverItems;
	[SerializeField] 
	private UISprite[]					lifes;
	/// <summary>
	/// Current lives, kept between 0 and 5 by addLifeCount.
	/// </summary>
	[SerializeField]
	public int							lifeCount;
	/// <summary>
	/// Seconds left until the next life comes back; zero while lives are full.
	/// </summary>
	[SerializeField]
	public int							lifeTime;
	[SerializeField]
	public int							LifeMaxTime;
	/// <summary>
	/// Seconds needed to regain one life, read from GameManager.
	/// </summary>
	[SerializeField]
	public int							FixLifeNeedTime;
	[SerializeField]
	private Timer						lifeTimer;
	/// <summary>
	/// Set while lives are below 5 (see addLifeCount); ComfirmTimeStamp, SaveTimeStamp and
	/// CheckTimer read it.
	/// </summary>
	public bool							lifeTimerFlag;
	/// <summary>
	/// Set once a timestamp is saved and cleared when ComfirmTimeStamp uses it, so a saved time is
	/// not overwritten before it is read.
	/// </summary>
	public bool							timeStampFlag;
	
	//GameOberject
	[SerializeField] 
	private Pool				itPool;
	[SerializeField] 
	private EnemyPool			enPool;
	[SerializeField] 
	private Transform			items;
	[SerializeField] 
	private Transform			tItems;
	[SerializeField] 
	private int					coinMax;
	[SerializeField] 
	private GameObject			coin;
	[SerializeField] 
	private Transform			coinTarget;
	[SerializeField] 
	private int					maxEnemy;
	[SerializeField] 
	private Number				enemyTimer;
	[HideInInspector] 
	public bool					enemyTimerFlag;
	[HideInInspector] 
	public bool					shotTimerFlag;
	[SerializeField]
	private int					FixEnemyTime;
	/// <summary>
	/// Seconds left before the next outbreak.
	/// </summary>
	public int					enemyTime;
	[SerializeField] 
	private GameObject			cutBackBtn;
	/// <summary>
	/// Counts tutorial actions; TutorialActionEnd uses it to pick which step to run.
	/// </summary>
	private int					tutorialCount;
	
	[SerializeField] 
	private Animation			transitionAnime;
	
	[SerializeField] 
	private GameObject			blackBg;
	[SerializeField] 
	private GameObject			blackBg2;
	
	//////////////////////////////////////////////////////
	
	// Use this for initialization
	void Awake ()
	{
		// Awake runs before Start, so the clamp in UpdateHomeParams sees the inspector value of
		// lifeTime, not the value Start later reads from PlayerPrefs.
		UpdateHomeParams();
	}
	
	void Start ()
	{
		//Exp
		ShowMyExp();
		
		//Coin
		UpdateMyCoin();
		
		//Life
		addLifeCount(PlayerPrefs.GetInt("PrefsLifeCount", 5));
		// Read after addLifeCount, so if the stored count filled all 5 lives, the zero that
		// addLifeCount wrote is replaced by the saved value.
		lifeTime = PlayerPrefs.GetInt("PrefsLifeTime", 0);
		
		//Enemy
		enemyTime = PlayerPrefs.GetInt("PrefsEnemyTime", FixEnemyTime);
		
		//Coin
		coin.SendMessage("SetTargetPosition", coinTarget.position);
		
		// In the tutorial, LoadingEnd is called on GameManager with no callback, so neither
		// countdown, the timestamp check nor the daily bonus starts here. Outside the tutorial,
		// this class's LoadingEnd is passed as the callback and the tutorial coin holder is
		// destroyed.
		if(GameManager.Instance.tutorialFlag){
			//Tutorial
			osusumeBtn2.SetActive( false );
			
			foreach(Transform child in leftUI.transform){
				child.gameObject.SetActive( false );
			}
			foreach(Transform child in rightUI.transform){
				child.gameObject.SetActive( false );
			}
			GameManager.Instance.LoadingEnd();
			
		}else{
			GameManager.Instance.LoadingEnd(LoadingEnd);
			//Tutorial--
			Destroy(tItems.gameObject);
			tItems = null;
		}
		// Pool for the normal coins that CreateCoin spawns and UpdateMyCoinE counts.
		itPool = Pool.GetObjectPool(coin);
		itPool.maxCount = 120;
		itPool.prepareCount = 60;
	}
	
	/// <summary>
	/// Reloads tuning values from GameManager; also called before a fever item is shown.
	/// </summary>
	public void UpdateHomeParams(){
		//Enemy
		maxEnemy = GameManager.Instance.getMaxEnemy();
		
		//Coin
		coinMax = GameManager.Instance.getDropCoins();
		
		//EnemyTimeSet
		FixEnemyTime = GameManager.Instance.getEnemyTime();
		
		//Life
		FixLifeNeedTime = GameManager.Instance.getLifeNeedTime();
		// Time to refill all five lives from empty.
		LifeMaxTime = FixLifeNeedTime * 5;
		
		// Keeps the current countdown no longer than one life period when the period gets shorter.
		if(FixLifeNeedTime < lifeTime){
			lifeTime = FixLifeNeedTime;
		}
	}
	
	
	/// <summary>
	/// The timers must start before ComfirmTimeStamp, because it only adjusts the countdowns whose
	/// flags EnemyTimerStart and LifeTimerStart have just set.
	/// </summary>
	public void LoadingEnd(){
		
		Debug.Log("HOME LOADING END DAILYBOUNUS : "+GameManager.Instance.tutorialFlag);
		
		EnemyTimerStart();
		LifeTimerStart();
		ComfirmTimeStamp();
		
		GameManager.Instance.DailyBonusComfirm();
		GameManager.Instance.getDailyBonus();
		
		// 広告表示初期化
		GameManager.Instance.InitAds();
	}
	
	
	/// <summary>
	/// If the countdown has expired, resets it to the full time and shows the button that cuts it
	/// short. Then it restarts the one-second tick.
	/// </summary>
	private void EnemyTimerStart(){
		
		enemyTimerFlag = true;
		
		if(enemyTime <= 0){
			//Initialize
			enemyTime = FixEnemyTime;
			//Cut back Enemy Timer Button
			cutBackBtn.SetActive(true);
		}
		
		enemyTimer.setCount(enemyTime);
		// First tick after one second, then one every second until EnemyCreateCounter cancels it
		// at zero.
		InvokeRepeating("EnemyCreateCounter", 1.0f, 1.0f);
	}
	
	
	//////////////////////////////////////////////////////
	
	public void TransitionGameScene () {
		//ライフが１未満ならゲームスタートを拒否してダイアログを表示する
		if(lifeCount < 1){
			// With no lives left the game does not start; a dialog is shown instead.
			GameManager.Instance.dialog.LifeEmptyRecommend();
			return;
		}
		
		//Button SE
		GameManager.Instance.ChangeBGM(GameManager.PlayAudio.stop);
		GameManager.Instance.GameStartSE();
		
		//left adfuriBar hide
		GameManager.Instance.HideAdfuriBannerLeft();
		
		// A tutorial game costs no life and brings back the left UI hidden in Start.
		if(GameManager.Instance.tutorialFlag){
			//Tutorial--
			GameManager.Instance.scenario.SetActive( false );
			startBtn.transform.FindChild("Arrow").gameObject.SetActive(false);
			foreach(Transform child in leftUI.transform){
				child.gameObject.SetActive(true);
			}
			if(!GameManager.Instance.InReFlag){
				osusumeBtn2.SetActive(true);
			}
			leftBtn.SetActive(false);
		}else{
			//Life--
			minusLifeCount();
		}
		
		// AnimationEnd waits for this animation to finish, then starts the game part and disables
		// this object. Disabling it runs OnDisable, which stops the timers and saves the
		// timestamp.
		transitionAnime.gameObject.SetActive(true);
		transitionAnime.Play("TransitionAnimation");
		StartCoroutine("AnimationEnd");
		
		//Home Object hide
		items.gameObject.SetActive(false);
		enPool.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The tutorial skips the mode dialog and plays easy mode (0).
	/// </summary>
	public void ShowModeSelect () {
		//Tutorial ReRange
		if(GameManager.Instance.tutorialFlag){
			GameManager.Instance.gameMode = 0;
			TransitionGameScene();
		}else{
			GameManager.Instance.dialog.ShowSelect();	
		}
	}
	
	/// <summary>
	/// The three handlers below close the dialog, set gameMode to 0, 1 or 2, and start the game.
	/// </summary>
	public void OnEasy () {
		GameManager.Instance.dialog.HideDialog();
		GameManager.Instance.gameMode = 0;
		TransitionGameScene();
	}
	
	public void OnNomal () {
		GameManager.Instance.dialog.HideDialog();
		GameManager.Instance.gameMode = 1;
		TransitionGameScene();
	}
	
	public void OnHard () {
		GameManager.Instance.dialog.HideDialog();
		GameManager.Instance.gameMode = 2;
		TransitionGameScene();
	}
	
	private IEnumerator AnimationEnd () {
		//アニメーションの終わりを待つ
		while(transitionAnime.isPlaying){ yield return 0; }
		
		GameManager.Instance.GamePartStart();
		
		yield return new WaitForSeconds(1.0f);
		transitionAnime.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}
	

	//////////////////////////////////////////////////////
	
	void Update () {
		
		// While GameManager ignores taps, no tap handling runs.
		if(GameManager.Instance.tapIgnore){
			return;
		}
		OnTapObject();
 
	}
	
	
	private void OnTapObject(){
		// GetMouseButton is true on every frame the button is held, so each hit disables its
		// collider or removes its object to stop the same tap being handled again.
		if(Input.GetMouseButton(0)){
			
			//[GetCoinEvent]
			Collider2D col = Physics2D.OverlapCircle(mainCamera.ScreenToWorldPoint(Input.mousePosition), 0.01f);
			
			// A 0.01-radius circle at the touch point in world space acts as a point hit test.
			if(col){
				
				if(col.tag.Equals("Coin")){
					col.gameObject.SendMessage("GetCoin");
					GetCoinEffect(col.transform.position);
					return;
				}
				// If an outbreak has finished (flag cleared), tapping an enemy starts the next
				// countdown.
				if(col.tag.Equals("Enemy")){
					col.SendMessage("OnTap");
					col.enabled = false;
					//Enemy Timer Start
					if(!enemyTimerFlag){
						Debug.Log("ONTAP : EnemyTimerStart");
						EnemyTimerStart();
					}
					GameManager.Instance.addKnockHomeEnemy();
					return;
				}
				// Untagged colliders are skipped before the tutorial tag checks.
				if(col.tag.Equals("Untagged")){
					return;
				}
				
				
				//Tutorial__
				if(col.tag.Equals("tEnemy")){
					
					//Tap SE
					GameManager.Instance.TapSE();
					
					// Retagged to Enemy so that, later on, it follows the normal enemy path. A
					// zero delay moves the tutorial count on without running any step action.
					col.tag = "Enemy";
					col.SendMessage("OnTapT");
					col.enabled = false;
					TutorialActionStart(0.0f);
					return;
				}
				// Destroy takes effect only after this frame's updates, so the coin's transform
				// can still be read and it still counts in childCount. A childCount of 1 therefore
				// means the last tutorial coin was taken.
				if(col.tag.Equals("tCoin")){
					//Coin SE
					GameManager.Instance.CoinSE();
					
					Destroy(col.gameObject);
					GetCoinEffect(col.transform.position);
					if(tItems.childCount == 1){
						Destroy(tItems.gameObject);
						tItems = null;
						TutorialActionStart(0.0f);
					}
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Random.Range with ints leaves out the upper bound and gives 0 to 99. A percent of 50 shows
	/// the dialog half the time; 100 shows it every time.
	/// </summary>
	private void ShowRecommendDialog(int percent){
		//Tutorial_____
		if(UnityEngine.Random.Range(0,100) < percent){
			GameManager.Instance.dialog.EnemyEmptyRecommend();
		}
	}
	
	//////////////////////////////////////////////////////
	
	public void UpdateMyCoin () {
		myCoin.setNumber(GameManager.Instance.getMyCoin());
	}
	/// <summary>
	/// Offers the recommend dialog while a countdown is running, no enemies are active and the pool
	/// reports one active coin.
	/// </summary>
	public void UpdateMyCoinE () {
		myCoin.setNumber(GameManager.Instance.getMyCoin());
		if(enemyTimerFlag && enPool.GetActiveCount() == 0 && itPool.GetActiveCount() == 1){
			Debug.Log("show dialog");
			ShowRecommendDialog(50);
		}
	}
	
	//////////////////////////////////////////////////////
	
	private void ShowMyExp () {
		//バーの表示合わせ
		numer.setNumber(GameManager.Instance.getMyExp());
		denom.setNumber(GameManager.Instance.getNeedExp());
		// Fill ratio, e.g. 30 of 100 gives 0.3.
		expBar.fillAmount = (float)GameManager.Instance.getMyExp() / GameManager.Instance.getNeedExp();
		tempExp = GameManager.Instance.getMyExp();
		//Lvで分岐
		level.spriteName = "lv" + Mathf.Min(GameManager.Instance.getLevel(),10);
		level.MakePixelPerfect();
	}
	
	
	//Level Up
	//アニメーションで使う
	public void CheckTimer(){
		if(enemyTimerFlag){
			EnemyTimerStart();
		}
		if(lifeTimerFlag){
			LifeTimerStart();
		}
	}
	
	/// <summary>
	/// From level 11 on there is no bar animation; it only restores objects, timers and input.
	/// Otherwise the UI and UICamera input stay off during a 2-second linear tween. The tween calls
	/// StartHandler, UpdateHandler and AnimationComplete by name.
	/// </summary>
	public void UpdateMyExp () {
		if(GameManager.Instance.getLevel() >= 11){
			HideSubUI();
			CheckTimer();
			mainCamera.GetComponent<UICamera>().enabled = true;
			return;
		}
		leftBtn.SetActive(false);
		rightUI.SetActive(false);
		
		//LvGauge SE
		GameManager.Instance.LvGaugeSE();
		
		// Capped so the bar stops at full: experience 130 with 100 needed tweens to 100.
		int temp = Mathf.Min(GameManager.Instance.getMyExp(), GameManager.Instance.getNeedExp());
		mainCamera.GetComponent<UICamera>().enabled = false;
		iTween.ValueTo(gameObject, iTween.Hash("from", tempExp, 
											   "to", temp, 
											   "time", 2.0f, 
											   "easetype", iTween.EaseType.linear,
											   "onstart", 	"StartHandler",
											   "onupdate", 	"UpdateHandler",
											   "oncomplete","AnimationComplete"));
	}
	
	//プログレスバーのアニメーション開始とほぼ同時に呼ばれる
	private void StartHandler () {
		//Tutorial
		if(GameManager.Instance.tutorialFlag){
			// In the tutorial, the next step is scheduled half a second after the bar starts, and
			// all side UI comes back.
			TutorialActionStart(0.5f);
			leftBtn.SetActive(true);
			rightUI.SetActive(true);
			
			if(!GameManager.Instance.InReFlag){
				osusumeBtn2.SetActive(true);
			}
			
			foreach(Transform child in leftUI.transform){
				child.gameObject.SetActive( true );
			}
			foreach(Transform child in rightUI.transform){
				child.gameObject.SetActive( true );
			}
			return;
		}
	}
	
	//プログレスバーのアニメーションに伴い、ここに毎フレーム値が飛んでくる
	//ここでバーを動かす
	private void UpdateHandler (int value) {
		numer.setNumber(value);
		// Bar position for each tweened value.
		expBar.fillAmount = (float)value / GameManager.Instance.getNeedExp();
	}
	
	//プログレスバーのアニメーションが終わったとき
	//ここでレベルアップ演出を呼ぶ
	private void AnimationComplete () {
		Debug.Log("AnimationComplete");
		//チュートリアル時
		if(GameManager.Instance.tutorialFlag){
			// In the tutorial, no level-up is applied here; tempExp catches up so the next tween
			// starts from the current experience.
			HideSubUI();
			TutorialActionStart(2.5f);
			tempExp = GameManager.Instance.getMyExp();
			mainCamera.GetComponent<UICamera>().enabled = true;
			return;
		}
		
		//レベルアップしていたら
		if(GameManager.Instance.getMyExp() >= GameManager.Instance.getNeedExp()){
			
			Debug.Log("LEVEL UP");
			
			//レベルアップに必要なだけのExpを消しておく
			GameManager.Instance.addMyExp(-GameManager.Instance.getNeedExp(), false);
			
			//ここの分岐後スプライト表示
			if(GameManager.Instance.getLevel() != 10){
				//LevelUP(1->2)
				LevelUPMode();
				// Level-up path: the needed experience is taken off first, so 130 with 100 needed
				// leaves 30. Below level 10 the level-up screen starts; at level 10 the ending
				// chapter starts instead.
				GameManager.Instance.LevelUPStart();
			}else{
				//LevelUP(10->EndLevel)
				GameManager.Instance.EndingChapter();
			}
			
		}else{
			//レベルアップしていなかったら普通の演出
			Debug.Log("Not LEVEL UP");
			HideSubUI();
			ShowMyExp();
			leftBtn.SetActive(true);
			rightUI.SetActive(true);
			GameManager.Instance.DailyBonusComfirm();
			GameManager.Instance.getDailyBonus();
		}
		// Runs for every path except the tutorial one, which returned earlier.
		CheckTimer();
		mainCamera.GetComponent<UICamera>().enabled = true;
	}
	
	
	//////////////////////////////////////////////////////
	
	public void UseEnemyItem () {
		// Sets the countdown to zero and runs the counter at once, so an outbreak starts right
		// away. Any running OutBreak is stopped first, so only the new one runs.
		enemyTime = 0;
		StopCoroutine("OutBreak");
		EnemyCreateCounter();
	}
	
	private void EnemyCreateCounter () {
		
		// At zero it starts an outbreak and stops the tick. Otherwise it counts down by one and
		// shows the new value: 3 shows 2, then 1, then 0, and the next tick starts the outbreak.
		if(enemyTime <= 0){
			
			enemyTime = 0;
			enemyTimer.setCount(0);
			//aout break SE
			GameManager.Instance.EncountSE();
			
			StartCoroutine("OutBreak");
			CancelInvoke("EnemyCreateCounter");
			
		}else{
			enemyTimer.setCount(enemyTime -= 1);
		}
	}
	
	//////////////////////////////////////////////////////
	
	//DEBUG
	public void SampleLevelUP () {
		//LevelUP(1->2)
		LevelUPMode();
		GameManager.Instance.LevelUPStart();
	}
	
	//////////////////////////////////////////////////////
	
	private IEnumerator OutBreak() {
		// Spawns only enough enemies to reach maxEnemy, one every 0.3 s. Each gets a random type
		// from 0 to 2 and a position inside GameManager's bounds. Clearing the flag at the end
		// lets an enemy tap start the next countdown.
		int add = maxEnemy - enPool.GetActiveCount();
		Debug.Log("OutBreak + " + add);
		while(add-- > 0){
			yield return new WaitForSeconds(0.3f);
			enPool.GetInstance(
				UnityEngine.Random.Range(0,3),
				UnityEngine.Random.Range(GameManager.Instance.LeftX, GameManager.Instance.RightX),
				UnityEngine.Random.Range(GameManager.Instance.BottomY, GameManager.Instance.TopY)
			);
			yield return new WaitForEndOfFrame();
		}
		enemyTimerFlag = false;
	}
	
	public void CutBack () {
		// The countdown may go below zero; EnemyCreateCounter treats that as zero on its next
		// tick.
		enemyTime -= 10;
		cutBackBtn.SetActive(false);
		ShowRecommendDialog(100);
	}
	
	//////////////////////////////////////////////////////
	
	public void CreateSmokeEffect (Vector3 position) {
		// The effect object is destroyed automatically after 0.4 s.
		GameObject obj = Instantiate (smokeEffect) as GameObject;
		obj.transform.parent = effects;
		obj.transform.positionXY(position);
		obj.transform.setScaleXY(1.5f);
		obj.SetActive(true);
		
		Destroy (obj, 0.4f);
	}
	
	public void CreateCoinEffect (Vector3 position) {
		GameObject obj = Instantiate (coinCreateEffect) as GameObject;
		obj.transform.parent = effects;
		obj.transform.positionXY(position);
		obj.transform.setScaleXY(1.0f);
		obj.SetActive(true);
		
		Destroy (obj, 1.5f);
		
		// Coins spawn 0.5 s later through CreateCoin, coinMax of them.
		StartCoroutine("CreateCoin", position);
	}
	
	
	//Tutorial
	public void CreateCoinEffectT (Vector3 position) {
		
		GameObject obj = Instantiate (coinCreateEffect) as GameObject;
		obj.transform.parent = effects;
		obj.transform.positionXY(position);
		obj.transform.setScaleXY(1.0f);
		obj.SetActive(true);
		
		Destroy (obj, 1.5f);
		
		// Same effect, but the coins are the three tutorial coins held under tItems.
		StartCoroutine("CreateCoinT", position);
	}
	
	
	private void GetCoinEffect (Vector3 position) {
		GameObject obj = Instantiate (coinGetEffect) as GameObject;
		obj.transform.parent = effects;
		obj.transform.positionXY(position);
		obj.SetActive(true);
		
		Destroy (obj, 1.0f);
	}
	
	/// <summary>
	/// Each pooled coin goes under items, is raised 115 local units above the effect and gets a
	/// random sideways impulse.
	/// </summary>
	private IEnumerator CreateCoin (Vector3 position) {
		yield return new WaitForSeconds(0.5f);
		for(int i = 0; i < coinMax; i++){
			GameObject obj = itPool.GetInstance(items);
			obj.transform.positionXY(position);
			obj.transform.addLocalPositionY(115.0f);
			obj.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-0.5f, 0.5f),0), ForceMode2D.Impulse);
		}
	}
	
	//Tutorial
	private IEnumerator CreateCoinT (Vector3 position) {
		yield return new WaitForSeconds(0.5f);
		for(int i = 0; i < 3; i++){
			// Needs tItems to exist with at least three children; it is destroyed in Start outside
			// the tutorial.
			GameObject obj = tItems.GetChild(i).gameObject;
			obj.transform.positionXY(position);
			obj.transform.addLocalPositionY(115.0f);
			obj.SetActive(true);
			obj.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-0.5f, 0.5f),0), ForceMode2D.Impulse);
		}
	}
	
	//////////////////////////////////////////////////////
	
	public void MakeOverStart () {
		HideObject();
		blackBg.SetActive(true);
		
		//トップページのメイクオーバー始動
		homeObj.transform.localPositionY(0);
		GameManager.Instance.AdfurikunInterCall(25);
	}
	
	public void MakeOverEnd () {
		ShowObject();
		// トップページのメイクオーバー終了
		homeObj.transform.localPositionY(800);
	}
	
	//////////////////////////////////////////////////////
	//Level UP
	
	private void LevelUPMode () {
		// Hides the home scene behind the second black background until LevelUPModeEnd.
		HideObject();
		blackBg2.SetActive(true);
	}
	
	public void LevelUPModeEnd () {
		leftBtn.SetActive(true);
		rightUI.SetActive(true);
		ShowMyExp();
		ShowObject();
		blackBg2.SetActive(false);
	}
	
	//////////////////////////////////////////////////////
	
	private void HideObject () {
		Debug.Log("HideObject HideObject HideObject");
		main.SetActive(false);
		items.gameObject.SetActive(false);
		enPool.gameObject.SetActive(false);
	}
	
	public void ShowObject () {
		Debug.Log("ShowObject ShowObject ShowObject");
		// ShowObject also clears the first black background that MakeOverStart turned on.
		blackBg.SetActive(false);
		main.SetActive(true);
		items.gameObject.SetActive(true);
		enPool.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// ShowSubUI deactivates the home items and enemies; HideSubUI activates them again.
	/// </summary>
	public void ShowSubUI () {
		items.gameObject.SetActive(false);
		enPool.gameObject.SetActive(false);
	}
	
	public void HideSubUI () {
		Debug.Log("HideSubUI HideSubUI HideSubUI");
		items.gameObject.SetActive(true);
		enPool.gameObject.SetActive(true);
	}
	
	//////////////////////////////////////////////////////
	//Fever Mode
	
	public void ShowFeverItem (int number) {
		
		UpdateHomeParams();
		// The index must be inside feverItems.
		feverItems[number].SetActive(true);
	}
	
	//////////////////////////////////////////////////////
	
	public void TutorialActionStart (float time) {
		
		// Started by name so that its float argument is passed.
		StartCoroutine("TutorialActionEnd", time);
	}
	
	private IEnumerator TutorialActionEnd (float time) {
		
		// The count goes up before the delay check. Actions with zero delay, such as the enemy tap
		// and the last coin, only advance the count and skip the step code. Steps 1, 4, 5, 6 and 7
		// have actions.
		tutorialCount ++;
		Debug.Log("Tutorial Action Number : " + tutorialCount);
		
		if(time != 0){
			yield return new WaitForSeconds(time);
			switch(tutorialCount){
			case 1:
				enPool.GetInstance(1, 
					"tEnemy",
					UnityEngine.Random.Range(GameManager.Instance.LeftX, GameManager.Instance.RightX),
					UnityEngine.Random.Range(GameManager.Instance.BottomY, GameManager.Instance.TopY)
				);
				break;
			case 4:
				startBtn.SetActive(true);
				startBtn.transform.FindChild("Arrow").gameObject.SetActive(true);
				break;
			case 5:
				leftUI.transform.FindChild("ParameterFrame/Arrow").gameObject.SetActive(true);
				break;
			case 6:
				leftUI.transform.FindChild("ParameterFrame/Arrow").gameObject.SetActive(false);
				break;
			case 7:
				coinTarget.gameObject.SendMessage("ShowParticle");
				
				//Coin SE
				GameManager.Instance.CoinSE();
				
				GameManager.Instance.addMyCoin(1500);
				yield return new WaitForSeconds(1.0f);
				break;
			}
		}
		// Step 4 sends no scenario message; the tutorial waits for the start button it has just
		// shown.
		if(tutorialCount != 4){
			GameManager.Instance.ScenarioMessage("TutorialActionEnd");
		}
	}
	
	//////////////////////////////////////////////////////
	
	public void ScreenShot () {
		Debug.Log("ScreenShot");
		HideObject();
		GameManager.Instance.dialog.ShowScreenShotDialog();
	}
	
	//////////////////////////////////////////////////////
	//Local Push Notification
	
	void ShotTimer () {
		shotTimerFlag = false;
	}
	
	private void LifeTimerStart(){
		
		// The IsInvoking check stops a second repeating tick from being added. The countdown only
		// resets when it has expired, so time already counted is kept.
		if(lifeCount < 5 && !IsInvoking("LifeTimeCount")){
			lifeTimerFlag = true;
			if(lifeTime <= 0){
				lifeTime = FixLifeNeedTime;
			}
			InvokeRepeating("LifeTimeCount", 1.0f, 1.0f);
		}
	}
	
	//////////////////////////////////////////////////////
	
	private void LifeTimeCount () {
		
		// With 300 s per life, the display counts down to 0 and the next tick adds a life. At 5
		// lives the tick stops; otherwise a new 300 s period starts.
		if(lifeTime <= 0){
			Debug.Log("ライフ1回復");
			addLifeCount(1);
			if(lifeCount >= 5){
				Debug.Log("ライフMAX");
				lifeTimerFlag = false;
				lifeTime = 0;
				lifeTimer.setTime(0);
				CancelInvoke("LifeTimeCount");
			}else{
				Debug.Log("NEXTライフ");
				lifeTime = FixLifeNeedTime;
				lifeTimer.setTime(FixLifeNeedTime);
			}
		}else{
			lifeTimer.setTime(lifeTime -= 1);
		}
	}
	
	public void addLifeCount (int add) {
		// Clamped to 0–5 whatever is added. The first lifeCount sprites are switched on, so 3
		// lives lights sprites 0–2; lifes needs at least five entries.
		lifeCount = Mathf.Clamp(lifeCount + add, 0, 5);
		
		for(int i = 0; i < 5; i++){
			if(lifeCount - 1 >= i){
				lifes[i].spriteName = "life_on";
			}else{
				lifes[i].spriteName = "life_off";
			}
		}
		if(lifeCount >= 5){
			Debug.Log("ライフMAX");
			lifeTimerFlag = false;
			lifeTime = 0;
			lifeTimer.setTime(0);
			CancelInvoke("LifeTimeCount");
		}else{
			lifeTimerFlag = true;
		}
	}
	
	//////////////////////////////////////////////////////
	
	public void minusLifeCount () {
		
		// After spending a life, the regen tick starts if it is not already running.
		addLifeCount(-1);
		
		LifeTimerStart();
		
	}
	
	
	//////////////////////////////////////////////////////
	
	private void OnEnable () {
		
		Debug.Log("Home OnEnable");
		
		
		//osusumeBtn
		if(!GameManager.Instance.InReFlag){
			// The integer range leaves out 5, so the sprite number is 1 to 4.
			osusumeBtn.spriteName = string.Format("osusume_bt{0}",UnityEngine.Random.Range(1, 5));
		}
		
		//Time
		if(timeStampFlag){
			ComfirmTimeStamp();
		}
	}
	
	private void OnDisable () {
		
		// Stops both countdowns and any outbreak while hidden, then records the time so the time
		// away can be taken off later.
		StopCoroutine("OutBreak");
		CancelInvoke("EnemyCreateCounter");
		CancelInvoke("LifeTimeCount");
		SaveTimeStamp();
	}
	
	
	/// <summary>
	/// The life part counts time from the start of the current period. With 300 s per life, 100 s
	/// left and 500 s away: 500 + (300 - 100) = 700 s, which gives 700 / 300 = 2 lives and 300 -
	/// 700 % 300 = 200 s left.
	/// </summary>
	private void ComfirmTimeStamp () {
		
		string ts = GameManager.Instance.GetTimeStamp();
		// With no stored timestamp, nothing is adjusted.
		if(ts == null || ts == string.Empty)
		{
			  Debug.Log("ts : null");
			  return;
		}
		Debug.Log("ts : "+ts);
		// Marks the timestamp as used so SaveTimeStamp can write a new one.
		timeStampFlag = false;
		
		int OutAppTime = (int)(DateTime.Now - DateTime.Parse(ts)).TotalSeconds;
		
		Debug.Log("アプリ外経過時間 : " + OutAppTime);
		Debug.Log("Life          : " + lifeCount);
		Debug.Log("表示タイム      : " + lifeTime);
		Debug.Log("アプリ内経過時間 : " + (lifeCount * FixLifeNeedTime + lifeTime));
		
		
		//Life
		if(lifeTimerFlag){
			int FixOutTime = OutAppTime + (FixLifeNeedTime - lifeTime);
			int LifePlus = FixOutTime / FixLifeNeedTime;
			Debug.Log("LIFE PLUS : " + LifePlus);
			if(LifePlus != 0){
				addLifeCount(LifePlus);
			}
			if(lifeCount != 5){
				lifeTime = FixLifeNeedTime -  (FixOutTime % FixLifeNeedTime);
				Debug.Log("LIFE TIME : " + lifeTime);
			}else{
				lifeTime = 0;
			}
		}
		
		//Enemy
		if(enemyTimerFlag){
			// The time away comes off the countdown, down to zero, then one tick runs: at zero it
			// starts an outbreak, otherwise it takes off one more second.
			enemyTime = Mathf.Max(enemyTime - OutAppTime, 0);
			EnemyCreateCounter();
		}
	}
	
	public void SaveTimeStamp () {
		
		//TUTORIAL IGNORE
		if(GameManager.Instance.tutorialFlag){
			return;
		}
		
		if(!timeStampFlag){
			//Timer
			if(enemyTimerFlag || lifeTimerFlag){
				timeStampFlag = true;
				GameManager.Instance.SetTimeStamp();
			}
		}
	}
	
	public int getLocalPushFireTime()
	{
		// Seconds until all five lives are back. With 300 s per life, 3 lives and 120 s left: 1500
		// - (900 + 180) = 420, which is 120 + 300.
		return FixLifeNeedTime * 5 - (lifeCount * FixLifeNeedTime + (FixLifeNeedTime - lifeTime));
	}
	
	//////////////////////////////////////////////////////
	
	private void OnApplicationPause(bool pauseStatus) {
		//TimeStamp
		if(pauseStatus){
			// Pausing saves the time; resuming applies it only if one was saved.
			SaveTimeStamp();
		}else if(timeStampFlag){
			ComfirmTimeStamp();
		}
	}
}
