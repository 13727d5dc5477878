/*
 * Acts as the single game-wide coordinator: it loads saved progress from PlayerPrefs in Awake,
 * holds it in fields, and writes it back on pause, on quit and after most changes. Start runs the
 * splash, then SplashEnd opens either the tutorial chapter or the home screen and reconciles item
 * counts with the purchase service. The home, play and result screens call back into it to switch
 * screens, music, banners and loading animations, and to add coins, experience, play counts and
 * decorations. Quest progress is derived from those counters by ClearJudge. Decoration choices
 * feed decoParams, which the getters turn into gameplay values.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameManager : SingletonMonoBehaviourFast<GameManager> {

  public enum PlayAudio
  {
    opening,
    home,
    menu,
    easy,
    normal,
    hard,
    result,
    ending,
    stop,
  }

  /// <summary>
  /// Remembers the track now playing so ChangeBGM can ignore a request for the same track instead
  /// of restarting it.
  /// </summary>
  [SerializeField] PlayAudio playAudio = PlayAudio.stop;

  [SerializeField] bool debugFlag;
  [SerializeField] bool resetFlag;


  [SerializeField] AudioSource audioBGM;   /// BGM : Background Music
  [SerializeField] AudioSource audioSE;    /// SE : Sound Effect
  
  [SerializeField] AudioClip[] aClipBGM;

  [SerializeField] AudioClip splashSE;
  [SerializeField] AudioClip encountSE;
  [SerializeField] AudioClip coinSE;
  [SerializeField] AudioClip winSE;
  [SerializeField] AudioClip dialogSE;
  [SerializeField] AudioClip lvGaugeSE;
  [SerializeField] AudioClip buttonSE;
  [SerializeField] AudioClip nextTalkSE;
  [SerializeField] AudioClip animalSE;
  [SerializeField] AudioClip jumpSE;
  [SerializeField] AudioClip damageSE;
  [SerializeField] AudioClip pieSE;
  [SerializeField] AudioClip feverSE;
  [SerializeField] AudioClip clearSE;
  [SerializeField] AudioClip gameStartSE;
  [SerializeField] AudioClip gameOverSE;
  [SerializeField] AudioClip levelSE;
  [SerializeField] AudioClip lineSE;

  [HideInInspector] public float LeftX;
  [HideInInspector] public float RightX;
  public float TopY;
  public float BottomY;

  public bool tutorialFlag = false;
  public bool InReFlag;

  [HideInInspector] public bool tapIgnore = false;
  [HideInInspector] public bool dailyBonusFlag = false;
  [HideInInspector] public bool purcharseFlag = false;
  [HideInInspector] public bool adDeleteFlag = false;
  [HideInInspector] public bool reviewFlag = false;
  [SerializeField] public bool messageFlag = false;

  /// <summary>
  /// Nesting counter behind tapIgnore; TapIgnore adds or removes one per call, so input stays
  /// blocked until every blocking call has been matched by a release.
  /// </summary>
  [SerializeField] int ignoreCount;

  [SerializeField] public HomePart Home;
  [SerializeField] public PlayPart Play;
  [SerializeField] Result ResultDialog;
  [SerializeField] Quest quest;

  [SerializeField] public GameObject scenario;
  [SerializeField] public GameObject splash;
  [SerializeField] GameObject homeChara;
  [SerializeField] GameObject clearIcon;
  [SerializeField] public Dialog dialog;
  [SerializeField] ScreenShot screenShot;

  /// 完成度 デコ数
  int decoCount = 0;

  

  /// 読込
  [SerializeField] Loading load;
  public delegate void OnStartFinish();
  public OnStartFinish onStartFinish;
  public delegate void OnEndFinish();
  public OnEndFinish onEndFinish;

  public delegate void OnItemCount();
  public OnItemCount onItemCount;

  /// ユーザー情報
  string loginDay;
  int loginCount;
  int totalPlay;
  int totalGoal;
  int easyGoal; int normalGoal; int hardGoal;
  int kEnemyHome;
  int kEnemyPlay;
  int gameOver = 0;
  [HideInInspector] public int exp;

  [HideInInspector] public int chara; /// プレイヤーキャラ（１〜１０　主人公は０）
  [HideInInspector] public int coin;
  [HideInInspector] public int gameMode; /// ゲームモード

  int level; /// プレイヤーLEVEL  (0〜10 : 0は空、１〜１０は実キャラ)
  int wallType; /// 背景の壁タイプ

  /// レベルアップ時に必要な経験値計
  [SerializeField] int[] LVUPEXP;

  /// キャラの文章
  [HideInInspector] public string[] cTexts;

  /// 到達目標リスト
  public int[][] questCount = {
   /**Clear Check*/
   new int[]{1,2,3,4,5,6,7}, // ログイン日数
   new int[]{100,200,500,1000,3000}, // ホームで倒した回数
   new int[]{20,50,100}, // プレイ回数
   new int[]{1,5,10}, // キャラ1のプレイ回数
   new int[]{1,5,10}, // キャラ2のプレイ回数
   new int[]{1,5,10}, // キャラ3のプレイ回数
   new int[]{1,5,10}, // キャラ4のプレイ回数
   new int[]{1,5,10}, // キャラ5のプレイ回数
   new int[]{1,5,10}, // キャラ6のプレイ回数
   new int[]{1,5,10}, // キャラ7のプレイ回数
   new int[]{1,5,10}, // キャラ8のプレイ回数
   new int[]{1,5,10}, // キャラ9のプレイ回数
   new int[]{1,5,10}, // キャラ10のプレイ回数
   new int[]{20,40,60,80,100}, // 駄菓子屋の経験値
   new int[]{20,40,60,80,100}, // 完成度
   new int[]{1,10,50}, // ゴール回数
   new int[]{10,100,500}, // 邪魔者倒した回数
   new int[]{3,5,10}, // GameOver数
  };
  /// <summary>
  /// Current stage per quest row of questCount; ClearJudge compares a counter with
  /// questCount[n][questAchive[n]], and nextQuest advances the stage by one.
  /// </summary>
  int[] questAchive = new int[18];

  /// 各 n 文字キャラ
  int[] pcount = new int[12]; /// プレイ回数
  int[] gcount = new int[12]; /// ゴール

  /// <summary>
  /// Indexed by decoration type 1 to 11, each an array of four ownership flags (1 means owned);
  /// slot 0 is always owned on load and the type 0 entry stays null.
  /// </summary>
  int[][] myDecos = new int[12][]; /// それぞれ持っているデコ（人/占い/天井/壁/景品/クイズ/出現/装飾/植物）
  int[] useDecos = new int[12]; /// 使用中（人/占い/天井/壁/景品/クイズ/出現/装飾/植物）
  /// <summary>
  /// Active effect value per type, copied from decoParamData by changeUseDeco and summed or scaled
  /// by getters such as getMaxEnemy.
  /// </summary>
  int[] decoParams = new int[12]; /// 装飾効果
  /// (人/占い/天井/壁/景品/クイズ/出現/装飾/植物)
  int[][] decoParamData = {
    new int[]{ 0 }, /// none
    new int[]{ 0 , 1, 1, 1}, /// 人
    new int[]{ 0 ,1 ,1 ,1}, /// 占い
    new int[]{ 0, 20, 30, 40}, /// 天井
    new int[]{ 0 ,1 ,1 ,1}, /// 壁
    new int[]{ 0 ,5 ,10, 15}, /// 景品
    new int[]{ 1, 2, 2, 2}, /// クイズ
    new int[]{ 0 ,1 ,2 ,3}, /// 出現
    new int[]{ 0, 20, 30, 40}, /// 装飾
    new int[]{ 0 ,1 ,1 ,1}, /// 道
    new int[]{ 0 ,1 ,1 ,1}, /// 時計
    new int[]{ 0 ,10 ,20, 30}, /// 植物
  };
  /// <summary>
  /// Maps each decoration type to its text template in decoParamText; for example, types 1, 4 and
  /// 10 share template 1 and types 3 and 9 share template 2.
  /// </summary>
  int[] decoParamType = new int[]{ 0, 1, 2, 3, 1, 4, 5, 6, 7, 2, 1, 8 };
  string[] decoParamText = new string[]{
    "なにも設置していないよ",
    "こどもたちが{0}人多くあらわれるよ",
    "こどもたちの落とすコインが{0}枚増えるよ",
    "鈴集め大会での獲得すず+{0}個ボーナス",
    "こどもたちの出現時間が{0}秒減るよ",
    "邪魔者を踏んだ時のコインが{0}枚になるよ",
    "スタミナの回復時間が{0}分減るよ",
    "鈴集め大会での獲得コイン+{0}枚ボーナス",
    "鈴集め大会での獲得すず{0}%アップ"
  };

  /// <summary>
  /// Purchased one-time items at indexes 2 to 4 map to payItems[index - 2]; Start and addItem rely
  /// on that offset.
  /// </summary>
  int[] items = new int[6];/// 0 : Watch, 1 : Life, 2 : ２,3,4 : 有料 , 5 広告消し

  [SerializeField] string timeStamp;

  [SerializeField] GameObject[] payItems;

  /// APP_C_Cloud
  private AppCCloud appCCloud;

  /// Metaps
  [SerializeField] GameObject metaps;

  /// Adfuri ADMob
  [SerializeField]
  public AdfurikunUtility adfuri;

  /// Google Push
  public bool debug = true;
  public GrowthPush.Environment environment = GrowthPush.Environment.Sandbox; // 開発中:Sandbox, 本番:Production
  public int applicationId = 0;
  public string secret;
  public string senderId = "senderId";	// Google Cloud Messaging かGoogle Firebase Cloud Messaging のSenderid

  protected override void Awake () {
    Debug.Log ("SceneManager : Awake");
    // Push setup runs first in Awake, before any saved data is read.
    GrowthPush.Initialize(applicationId, secret, environment, debug, senderId);
    GrowthPush.TrackEvent ("Launch");

    // インストールトラッキング
    GrowthPush.SetTag("Android");

    // デバイスタグ送信
    GrowthPush.SetDeviceTags ();

    // バッジ数リセット
    GrowthPush.ClearBadge ();

    /// アプリC
    appCCloud = new AppCCloud ()
      .SetMK_iOS ("YOUR_APPC_MEDIA_KEY")
      .On (AppCCloud.API.VIP)
      .Start ();

    /// Debugをリセット (WebPlayer)
    if (resetFlag == true)
      PlayerPrefs.DeleteAll ();

    // Must run before the mute lines below, because it loads bgmFlag and seFlag; a reset requested
    // above happens first, so it loads defaults.
    GetPlayerPrefs ();


    /// 60FPS
    Application.targetFrameRate = 60;


    /// BGM有無
    audioBGM.mute = getBgmFlag ();

    /// SE有無
    audioSE.mute = getSeFlag ();

    /// キャラテキスト代入
    cTexts = new string[]{
  "キレイな毛並みが自慢の白猫\n" +
  "おばあちゃんの事が大好き\n" +
  "今日もおばあちゃんの為にがんばる",

  "商店街の景品を付けたタマ\n" +
  "頭のお面が何に使うものなのか\n" +
  "いまいち分かってない",

  "試しに着てみたら\n" +
  "二足歩行まで出来たタマ\n" +
  "ちょっと足がつりそうなのは内緒",

  "なんか見た事がある気がする塔\n" +
  "これも商店街の景品という事で\n" +
  "おばあちゃんに着けさせられた",

  "おばあちゃんが箪笥から出した一品\n" +
  "着るだけで、はっぴーになれるって\n" +
  "おばあちゃんが言ってた",

  "壊れたTVをおばあちゃんが改造した\n" +
  "トンデモコスチューム\n" +
  "捨てるなんてとんでもない",

  "一大ブームを巻き起こした\n" +
  "怪獣のきぐるみ\n" +
  "すっごいアツい",

  "にゃめんにゃよ！って\n" +
  "言いたくなる衣装\n" +
  "なめられたら免許証はく奪になる",

  "おばあちゃんが感銘をうけて\n" +
  "つくっちゃった一品\n" +
  "結構気に入ってるみたい",

  "タマが大好きなヒーローの衣装\n" +
  "この格好で散歩するのが\n" +
  "タマのマイブーム",

  "未来から来たとか来ないとか\n" +
  "なにかと謎が多い衣装\n" +
  "すぐ電池切れを起こす不良品",
 };
  }
  void Start () {
 
    NendUnityPlugin.AD.NendAdInterstitial.Instance.Load ("YOUR_NEND_API_KEY", "YOUR_NEND_SPOT_ID");

    /// Anchor位置計算 
    Transform Anchor = transform.FindChild ("Home/Physics2D");
    // Left and right edges are read from child anchors at startup, so the "Home/Physics2D"
    // hierarchy and both anchor children must exist or these lookups fail.
    LeftX = Anchor.FindChild ("Anchor(Left)/Physics2D").position.x;
    RightX = Anchor.FindChild ("Anchor(Right)/Physics2D").position.x;

    GALevel ga = new GALevel("Start");
    GoogleAnalytics.instance.Add(ga);
    GoogleAnalytics.instance.Dispatch();

    /// スプラッシュ起動 
    if (debugFlag) {
      // In debug mode the splash coroutine is skipped and SplashEnd runs immediately, which also
      // skips the tutorial.
      SplashEnd (); /// デバッグ起動
    } else {
      StartCoroutine ("SplashStart"); /// スプラッシュスタート
    }

    // Re-shows the purchased-item markers from saved counts; item 2 pairs with payItems[0] up to
    // item 5 with payItems[3].
    if (items [2] == 1)
      payItems [0].SetActive (true);
    if (items [3] == 1)
      payItems [1].SetActive (true);
    if (items [4] == 1)
      payItems [2].SetActive (true);
    if (items [5] == 1)
      payItems [3].SetActive (true);

  }

  public void ShowAdfuriBannerLeft() {
    // In InReFlag mode only size-ad slot 1 is shown; otherwise slots 1 and 2 are shown, and
    // nothing is shown once ads were removed.
    if (InReFlag && !adDeleteFlag) {
      adfuri.showCustomSizeAd (1);
      return;
    }

    if (adDeleteFlag)
      return;

    adfuri.showCustomSizeAd (1);
    adfuri.showCustomSizeAd (2);
  }

  public void HideAdfuriBannerLeft() {
    if (InReFlag && !adDeleteFlag) {
      adfuri.hideCustomSizeAd (1);
      return;
    }

    if (adDeleteFlag)
      return;

    adfuri.hideCustomSizeAd (1);
    adfuri.hideCustomSizeAd (2);
  }

  public void ShowAdfuriBannerCenter() {
    // Same InReFlag and ad-removal gating as the left banner, but for the center slot 0, which
    // GamePartStart shows during play.
    if (InReFlag && !adDeleteFlag) {
      adfuri.showCustomSizeAd (0);
      return;
    }

    if (adDeleteFlag)
      return;

    adfuri.showCustomSizeAd (0);
  }

  public void HideAdfuriBannerCenter() {
    if (InReFlag && !adDeleteFlag) {
      adfuri.hideCustomSizeAd (0);
      return;
    }

    if (adDeleteFlag)
      return;

    adfuri.hideCustomSizeAd (0);
  }

  public void AdfuriDelete() {
    // Setting the flag first makes every later Show and Hide banner call return early.
    adDeleteFlag = true;
    adfuri.hideCustomSizeAd (0);
    adfuri.hideCustomSizeAd (1);
    adfuri.hideCustomSizeAd (2);
  }

  /// <summary>
  /// スプラッシュスタート
  /// </summary>
  /// <returns>The start.</returns>
  IEnumerator SplashStart ()
  {
    yield return new WaitForSeconds (1.0f);
    // Waits one second, plays the splash sound, then runs the automatic loading animation;
    // SplashEnd is invoked from StartAnimeFinished when its start half completes.
    SplashSE ();

    LoadingStartAuto (SplashEnd);
  }

  /// <summary>
  /// スプラッシュ終わり
  /// </summary>
  void SplashEnd ()
  {
    /// スプラッシュを破棄
    Destroy (splash);
    // Cleared after Destroy so code testing splash for null sees it as gone.
    splash = null;
    if (debugFlag)
    {
      /// デバッグスタート
      tutorialFlag = false;


      // A fresh debug save starts at level 0, so one level is added to enter home with a playable
      // character.
      if (level == 0)
        nextLevel ();

      HomePartStart ();
    } else {
      if (tutorialFlag) {/// チュートリアルスタートならば

        Debug.Log ("LEVEL 0 : " + level);
        ChangeBGM (PlayAudio.opening);
        LoadingEnd ();
  		
        Debug.Log ("GameManager : Splash End");
  		
        ChapterStart();
        // During the tutorial nextLevel does not persist; TutorialEnd saves the level later.
        nextLevel (); /// レベルを上げておく
      } else {
        /// チュートリアル未了or終了済ならば
        HomePartStart ();
      }
    }

    // Pushes locally saved consumable counts to the purchase service before PurchaseCheck reads
    // them back, so both sides agree.
    appCCloud.Purchase.SetItemCount ("watch", items[0]);
    appCCloud.Purchase.SetItemCount ("life", items[1]);
    PurchaseCheck ();
  }

  public void InitAds() {
    // Skipped entirely when the ad-removal item (index 5) is owned; InReFlag mode registers the
    // center ad and a single 320x50 size ad.
    if (InReFlag && items[5] == 0) {
      adfuri.addCustomCenter ("YOUR_ADFURIKUN_APP_ID_REVIEW", false);
      adfuri.addCustomSizeAd ("YOUR_ADFURIKUN_APP_ID_REVIEW", AdfurikunUtility.AdSize.ADF_320_50, true);
      return;
    }

    if (items [5] == 0) {
      /// アドフリ広告初期化(一番最初に呼ぶ)
      adfuri.addCustomCenter ("YOUR_ADFURIKUN_APP_ID_BANNER",false);

      adfuri.addCustomSizeAd ("YOUR_ADFURIKUN_APP_ID_BANNER", AdfurikunUtility.AdSize.ADF_320_50, true);
      adfuri.addCustomSizeAd ("YOUR_ADFURIKUN_APP_ID_RECTANGLE", AdfurikunUtility.AdSize.ADF_300_250, true);
    }
  }
  /// <summary>
  /// チュートリアル終了
  /// </summary>
  public void TutorialEnd ()
  {
		
    TapIgnore (false);
    tutorialFlag = false; /// チュートリアルフラグを外して
    // Saving the tutorial flag and level together means the next launch loads with tutorialFlag
    // false at the reached level.
    PlayerPrefs.SetInt ("PrefsTutorial", 1); /// チュートリアルを経験済みに
    PlayerPrefs.SetInt ("PrefsLevel", level);
    PlayerPrefs.Save ();
  }

  public void HomePartStart() {
    ShowAdfuriBannerLeft ();
    ChangeBGM (PlayAudio.home);
		
    Home.gameObject.SetActive (true);
		
    /// チュートリアル中でなければ上部UIを表示
    if (!tutorialFlag)
      SingletonMonoBehaviourFast<GameManager>.Instance.HomeAchive ();
  }

  public void GamePartStart() {
    ShowAdfuriBannerCenter ();
    Play.gameObject.SetActive (true);

  }

  public void BackHome() {
    Play.gameObject.SetActive (false);
    Home.gameObject.SetActive (true);
			
    ChangeBGM (PlayAudio.home);
    Home.HideSubUI ();
    Home.CheckTimer ();

    ShowAdfuriBannerLeft ();
  }

  public void ShowResult(bool clearFlag) {
    HideAdfuriBannerCenter ();
    // Play count is added for every result; only then is the goal or game-over counter raised, so
    // one play always adds to exactly one of them.
    addPlayCount ();
    ChangeBGM (PlayAudio.result);
    // Rankings are only sent when the ranking SDK is ready; the local counters are updated on both
    // branches.
    if (Kayac.Lobi.SDK.LobiCoreBridge.IsReady()) {
      if (clearFlag) {
        addGoalCount ();
        Kayac.Lobi.SDK.LobiRankingAPIBridge.SendRanking(this.name, "SendRankingCallback","easyclearcount", easyGoal) ;
        Kayac.Lobi.SDK.LobiRankingAPIBridge.SendRanking(this.name, "SendRankingCallback","clearcount", normalGoal) ;
        Kayac.Lobi.SDK.LobiRankingAPIBridge.SendRanking(this.name, "SendRankingCallback","hardclearcount", hardGoal) ;
      } else {
        addGameOverCount ();
      }
      Kayac.Lobi.SDK.LobiRankingAPIBridge.SendRanking(this.name, "SendRankingCallback","playknock", kEnemyPlay) ;
    } else {
      if (clearFlag)
        addGoalCount ();
      else 
        addGameOverCount ();
    }

    ResultDialog.ShowResult (clearFlag);
    // Home is re-enabled under the result dialog while the play screen is switched off.
    Home.gameObject.SetActive (true);
    Play.gameObject.SetActive (false);
  }

  public void CloseResult() {
    ShowAdfuriBannerLeft ();
    ChangeBGM (PlayAudio.home);
    ResultDialog.gameObject.SetActive (false);

    if (tutorialFlag) {
      SingletonMonoBehaviourFast<GameManager>.Instance.scenario.SetActive (true);
      // During the tutorial each reward is capped one short of LVUPEXP[1]; for example, with
      // LVUPEXP[1] = 100 a gain of 250 adds only 99.
      addMyExp(Mathf.Min(ResultDialog.sumExp,LVUPEXP[1]-1),true);
      addMyCoin(ResultDialog.sumCoin);
    } else {
      addMyExp( ResultDialog.sumExp, true);
      addMyCoin(ResultDialog.sumCoin);
    }
  }

  public void DailyBonusComfirm() {
    if (tutorialFlag)
      return;

    // loginDay holds the next date a bonus is due; the first-run default is today, so a new player
    // qualifies at once.
    DateTime dt = DateTime.Parse (loginDay);
    DateTime this_dt = DateTime.Today;

    // When due, the flag is raised and the next due date moves to tomorrow, so repeated checks on
    // the same day do nothing; loginCount grows once per qualifying day.
    if (dt <= this_dt) {
      dailyBonusFlag = true;

      loginDay = this_dt.AddDays (1).ToString ();
      PlayerPrefs.SetString ("PrefsLoginDay", loginDay);
      PlayerPrefs.SetInt ("PrefsLoginCount", ++loginCount);
    }
  }

  public void getDailyBonus() {
    if (dailyBonusFlag == false || tutorialFlag)
      return;

    dailyBonusFlag = false;

    // The integer Range excludes its upper bound, so rnd is 1 or 2, granting item 0 or item 1, and
    // the dialog is told which one.
    int rnd = UnityEngine.Random.Range (1, 3);
    addItem (rnd - 1, 1);

    dialog.DailyBonus (rnd);
    ClearJudge (0, loginCount);
  }

  public void TapIgnore(bool flag) {
    ignoreCount += flag ? 1 : -1;
    // Example: true, true, false leaves ignoreCount at 1, so taps stay ignored until one more
    // release.
    tapIgnore = ignoreCount == 0 ? false : true;
  }

  /// 読込アニメーションスタート
  public void LoadingStart() {
    load.ShowLoading();
  }

  /// 読込アニメーション終了
  public void LoadingEnd() {
    load.HideLoading();
  }
  /// 読込アニメーションスタート
  public void LoadingStart(OnStartFinish callBack) {
    // Only one pending start callback is held; a second call before the animation finishes
    // replaces the first.
    onStartFinish = callBack;
    load.ShowLoading();
  }

  /// 読込アニメーション終了
  public void LoadingEnd(OnEndFinish callBack) {
    onEndFinish = callBack;
    load.HideLoading();
  }

  public void LoadingAuto(OnStartFinish sCallBack, OnEndFinish eCallBack) {
    onStartFinish = sCallBack;
    onEndFinish = eCallBack;
    // Sets both callbacks and plays the full animation; StartAnimeFinished and EndAnimeFinished
    // fire them when each half ends.
    load.AutoLoading ();
  }

  public void LoadingStartAuto(OnStartFinish callBack) {
    onStartFinish = callBack;
    load.AutoLoading ();
  }

  public void LoadingEndAuto(OnEndFinish callBack) {
    onEndFinish = callBack;
    load.AutoLoading ();
  }

  /// <summary>
  /// 読込スタートアニメ終了
  /// </summary>
  public void StartAnimeFinished() {
    // Each callback runs once and is then cleared, so a later animation without a new callback
    // calls nothing.
    if (onStartFinish != null) {
      onStartFinish ();
      onStartFinish = null;
    }
  }

  /// <summary>
  /// 読込エンドアニメ終了
  /// </summary>
  public void EndAnimeFinished() {
    if (onEndFinish != null) {
      onEndFinish ();
      onEndFinish = null;
    }
  }

  /// <summary>
  /// Adfuri インタースティシャル表示
  /// </summary>
  /// <param name="percent">抽選確率(％)</param>
  public void AdfurikunInterCall(int percent) {
    // Despite the name, the interstitial shown comes from the Nend plugin loaded in Start; no
    // interstitial is shown in InReFlag mode, during the tutorial, or after ad removal.
    if (InReFlag || tutorialFlag || adDeleteFlag)
      return;
    else {
      // Range(0, 100) yields 0 to 99, so percent 30 shows on 30 of 100 outcomes, 0 never, and 100
      // always.
      if (UnityEngine.Random.Range (0, 100) < percent) {
        NendUnityPlugin.AD.NendAdInterstitial.Instance.Show ();
      }
    }
  }

  /// <summary>
  /// Adfuri インタースティシャル表示（遅延付）
  /// </summary>
  /// <param name="percent">抽選確率(％)</param>
  /// <param name="delay">表示までの最大遅延(sec)</param>
  public void AdfurikunInterCall(int percent, float delay) {
     if (InReFlag || tutorialFlag || adDeleteFlag)
      return;
    else {
      if (UnityEngine.Random.Range (0, 100) < percent) {
        StartCoroutine ("DelayShow", delay);
      }
    }
  }

  IEnumerator DelayShow(float delay){
    // The wait is random between half a second and delay; a delay below 0.5 gives a range with
    // reversed bounds.
    yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f,delay));
    NendUnityPlugin.AD.NendAdInterstitial.Instance.Show ();
  }

  

  /// <summary>
  /// チャプスタ
  /// </summary>
  void ChapterStart() {
    scenario.SetActive (true);
    // The scenario object must be active before the message, since SendMessage reaches only active
    // components' handlers.
    scenario.SendMessage ("ChapterStart");
  }

  public void ScenarioMessage(string message) {
    scenario.SendMessage (message);
  }

  public void ScenarioMessage(string message, int number) {
    scenario.SetActive (true);
    scenario.SendMessage (message, number);
  }

  public void ScreenShot(UITexture texture) {
    screenShot.shot (texture);
  }

  void WaitTime() {
    // Runs from Invoke two seconds after a character post and reopens the posting gate.
    messageFlag = false;
  }

  public void LevelUPStart() {
    nextLevel ();
    homeChara.SendMessage ("LevelUP");
  }

  public void LevelUPEnd() {
    /// Back to HOME
    Home.LevelUPModeEnd();

    // Each level-up grants one item of index 1; the review dialog follows only if the player has
    // not reviewed yet.
    addItem (1, 1);

    if (reviewFlag)
      return;

    dialog.ShowReviewDialog ();
  }

  /// NEXT Chapter
  public void NextChapter() {
    LoadingStartAuto (ChapterStart);
  }

  public void EndingChapter() {
    // Raises the level before the ending chapter loads, so the chapter starts at the new level.
    nextLevel ();
    LoadingStartAuto (ChapterStart);
  }

  public void EndingEnd() {
    dialog.StoryComplete ();
    LevelUPEnd ();
  }

  /// 次のレベル
  public void nextLevel() {
    level += 1; 
    // Outside the tutorial each level step is saved at once.
    if (!tutorialFlag) {
      PlayerPrefs.SetInt ("PrefsLevel", level);
      PlayerPrefs.Save ();
    }
  }

  /// <summary>
  /// 今の園前時点での遊べるキャラを返します。
  /// 0:誰でも, 1-10 : 各キャラ.
  /// </summary>
  /// <returns>Levelを返します。</returns>
  public int getLevel() {return level;}

  /// 次のキャラにチェンジ
  public void nextChara() {
    setChara (level); 
  }

  /// チャラをチェンジ
  public void setChara(int number) {
    homeChara.SendMessage ("ChangCharacter", number);
    chara = number;
  }

  /// 今のチャラ番号を返す
  public int getChara() {return chara;}

  /// 経験値を加算する
  public void addMyExp(int add, bool update) {
    exp += add; 
    if(update) Home.UpdateMyExp ();
    PlayerPrefs.SetInt ("PrefsExp", exp);
  }

  /// 現在の経験値を返す
  public int getMyExp() {
    // At level 11 or above the experience getters return fixed values, which also keeps them from
    // indexing LVUPEXP by level.
    if (level >= 11)
      return 99999;

    return exp;
  }

  /// 次のレベルアップまでの必要経験値を返す
  public int getNeedExp() {
    if (level >= 11)
      return 99999;

    return LVUPEXP[level]; /// 現在のレベル＋
  }

  /// レベルアップまでの残りの必要経験値を返す
  public int getRemainExp()  {
     if (level >= 11)
      return 0;

     // Example: with LVUPEXP[level] = 300 and exp = 120, 180 remains.
     return LVUPEXP[level] - exp; /// 現在のレベル＋
  }

  /// コインを加算する
  public void addMyCoin(int add) {
    coin += add; 
    Home.UpdateMyCoin ();
  }

  /// 敵から得たコインを加算する
  public void addMyEnemyCoin(int add) {
    CoinSE ();
    // Same as addMyCoin but with the coin sound and the enemy-coin display update; neither call
    // saves the coin total.
    coin += add; 
    Home.UpdateMyCoinE ();
  }

  /// 現在のコインを返す
  public int getMyCoin() {return coin;}

  public int getQuestAchive(int number) {
    return questAchive [number];
  }

  public int getQuestClearCount() {
    int cnt = 0;
    foreach (int i in questAchive) {
      cnt += i;
    }
    return cnt;
  }

  public void nextQuest(int Number) {
    clearIcon.SetActive (false);
    // Advances the quest stage by one, saves it, then re-checks every quest so the next stage or
    // another quest can light the clear icon again.
    PlayerPrefs.SetInt ("PrefsQuestAchive" + Number, ++questAchive [Number]);
    PlayerPrefs.Save ();
    ComfirmClearQuest ();
  }

  /// <summary>
  /// ステージカーブの種類(壁の種類)を変更
  /// </summary>
  /// <param name="type">Type.</param>
  public void changeUseWallType(int type) {
    wallType = type;
  }

  /// <summary>
  /// ステージカーブの種類(壁の種類)を返す
  /// </summary>
  public int getWallType() {
    return wallType;
  }

  /// <summary>
  /// 装飾要素を変更
  /// </summary>
  /// <param name="type">Type.</param>
  /// <param name="Deco">Deco.</param>
  public void changeUseDeco(int type, int decoNum) {
    useDecos [type] = decoNum;
    // decoNum must be 0 to 3 for types 1 to 11 (type 0 has only index 0); the effect value is
    // copied so the getters need not look it up.
    decoParams [type] = decoParamData [type] [decoNum];
    PlayerPrefs.SetInt ("PrefsUseDeco" + type, useDecos [type]);
    PlayerPrefs.Save ();

    // Home parameters are refreshed only when home is active; during the load loop the value is
    // just stored.
    if (Home.gameObject.activeSelf)
      Home.UpdateHomeParams ();
  }

  public string getDecoParamText(int type, int decoNum) {
    if (decoNum == 0)
      return decoParamText [0];

    // Example: type 3 with decoNum 2 uses template decoParamType[3] = 3 and fills it with
    // decoParamData[3][2] = 30.
    return string.Format(decoParamText [decoParamType[type]] ,decoParamData [type] [decoNum]);
  }

  public int getMaxEnemy() {
    // Base of 8 plus three decoration effects, then plus 4 with item 4; with all three effects at
    // 1 and the item owned this is 15.
    int num = 8 + decoParams[1] + decoParams [4] + decoParams[10];
    if (items [4] > 0)
        num += 4;

    return num;
  }

  public int getDropCoins() {
    // Example: 3 + 1 + 1 = 5, times 1.5 with item 2 gives 7.5, rounded up to 8.
    return Mathf.CeilToInt ((3 + decoParams [2] + decoParams [9]) * (items[2] > 0 ? 1.5f : 1f));
  }

  public int getEnemyTime() {
    // Example: decoration type 5 at decoNum 2 gives 10, so the result is 50.
    return 60 - decoParams [5];
  }

  public int getLifeNeedTime() {
    // Each point of the type 7 effect removes 60 from the base 600, and item 3 halves it; decoNum
    // 3 gives 600 - 180 = 420, then 210 with the item.
    return Mathf.CeilToInt((600 - decoParams [7] * 60) * (items[3] > 0 ? 0.5f : 1f));
  }

  public int getLifeMaxNeedTime() {
        // Five times the single-step time, for refilling all five steps at once.
        return getLifeNeedTime() * 5;
  }

  public int getCoinBonus() {
      return decoParams[8];
  }

  public int getKnockBonus() {
    return decoParams[6];
  }

  public int getExpBonus1() {
    return decoParams[3];
  }

  public int getExpBonus2() {
    return decoParams[11];
  }



  public int[] getMyDecos(int type) {
    return myDecos [type];
  }

  public bool getMyDecoAnlock(int type, int number) {
    // Throws for type 0, whose entry is null, and for a number outside 0 to 3.
    return (myDecos [type] [number] == 1);
  }

  public int completePercent() {
    // Types 1 to 11 each have three purchasable decorations, 33 in all, so 33 owned gives 100; for
    // example, 10 owned gives 1000 / 33 = 30.
    return (decoCount * 100) / 33;
  }

  /// 購入可能だったら true
  public bool buyMyDeco(int type, int decoNum, int price) {
    // On success the count, coins and ownership change first, then quest 14 is checked with the
    // new percentage, and the coin total is saved.
    if (coin >= price) {
      decoCount++;
      addMyCoin (-price);
      setMyDeco (type, decoNum);

      ClearJudge (14, completePercent ());

      PlayerPrefs.SetInt ("PrefsCoin", coin);
      PlayerPrefs.Save ();
      return true;
    }
    return false;
  }

  void setMyDeco(int type, int decoNum) {
    myDecos [type] [decoNum] = 1;
    // Ownership is keyed by type and number; the Save in buyMyDeco writes it.
    PlayerPrefs.SetInt (string.Format ("PrefsMyDeco{0:d}_{1:d}", type, decoNum), 1);
  }

  public int getUseDeco(int type) {
    return useDecos [type];
  }

  public int[] getUseDecos() {
    // Returns the live array, so callers who modify it change state directly.
    return useDecos;
  }

  public void addPlayCount() {
    // Indexed by the current character, which is 1 to 10 in normal play; totalPlay is kept in
    // memory only and rebuilt from the per-character counts on load.
    pcount [chara]++;
    PlayerPrefs.SetInt ("PrefsPlayCount" + chara, pcount[chara]);
    PlayerPrefs.Save ();
    totalPlay++;
  }

  public void addGoalCount() {
    gcount[chara]++;
    PlayerPrefs.SetInt ("PrefsGoalCount" + chara, gcount[chara]);
    totalGoal++;

    // Only modes 0 to 2 have their own counter; any other mode adds only to the per-character and
    // total goal counts.
    switch (gameMode) {
      case 0:
        easyGoal++;
        PlayerPrefs.SetInt ("PrefsEasy", easyGoal);
        break;
      case 1:
        normalGoal++;
        PlayerPrefs.SetInt ("PrefsNomal", normalGoal);
        break;
      case 2:
        hardGoal++;
        PlayerPrefs.SetInt ("PrefsHard", hardGoal);
        break;
    }
    PlayerPrefs.Save ();
  }

  public void addGameOverCount() {
    // Held in memory and saved only by SetPlayerPrefs on pause or quit.
    gameOver++;
  }

  public void addKnockHomeEnemy() {
    TapSE ();
    // The home and play knock counters are also saved only by SetPlayerPrefs.
    kEnemyHome++; 
  }

  public void addKnockPlayEnemy() {
    JumpSE ();
    kEnemyPlay++; 
  }

  public int getPlayCount() {
    return getPlayCount (chara);
  }

  public int getPlayCount(int number) {
    return pcount [number];
  }

  public int getGoalCount() {
    return getGoalCount (chara);
  }

  public int getGoalCount(int number) {
    return gcount [number];
  }

  public int useItem(int number) {
    if (number == 0)
      Home.UseEnemyItem (); /// enemyTime+=10sで消費も同時に行われる
    else {
      // Any number other than 0 uses the life effect.
      Home.addLifeCount (5);/// activate();内でコインが5枚加算されます
    }

    return addItem (number, -1); // 常にnumber-1で消費
  }

  public int addItem(int number, int count) {

    // The new count is clamped at zero for saving and for the return value.
    int itemCount = Mathf.Max(items [number] += count , 0);
    
    /// APP_C_Cloud管理
    if (number == 0){
      // Only the two consumables are mirrored to the purchase service, by the same delta.
      appCCloud.Purchase.AddItemCount ("watch", count);
    } else if (number == 1) {
      appCCloud.Purchase.AddItemCount ("life", count);
    }
    
    PlayerPrefs.SetInt ("PrefsItemCount" + number, itemCount);
    PlayerPrefs.Save ();

    // Items 2 to 4 turn on their effect and marker (item 2 goes to payItems[0]); item 5 removes
    // ads.
    if (1 < number && number < 5) {
      Home.ShowFeverItem (number - 2);
      payItems [number - 2].SetActive (true);
    }

    if (number == 5) {
      AdfuriDelete ();
    }
    return itemCount;
  }

  public int getItem(int number) {
    return items [number];
  }

  bool ClearJudge(int number, int value) {
		
    // Fires only while stages remain and the value reaches the current threshold; for example,
    // quest 0 at stage 2 needs 3 login days; after the last stage it never fires.
    if (questAchive [number] < questCount [number].Length && value >= questCount [number] [questAchive [number]]) {
			if(!clearIcon.activeSelf) {
      	clearIcon.SetActive (true);
			}
      // Does not advance the stage itself; nextQuest does that when the player collects it.
      quest.QuestClear (number);

      return true;
    }
							
    return false;
  }

  bool CharacterClear(int number) {
    bool ret = false;
    // Characters 1 to 10 map to quest rows 3 to 12, each judged on that character's play count.
    if (ClearJudge (number + 2, pcount [number])) {
      ret = true;
    }

    return ret;
  }

  /// Home画面初期表示実績解除
  public bool HomeAchive() {
    bool ret = false;

    if (ClearJudge (0, loginCount))
      ret = true;

    if (ClearJudge (1, kEnemyHome))
      ret = true;

    // Quest 13 uses ten points per level, capped at 100; level 4 gives 40.
    if (ClearJudge (13, Mathf.Min( level * 10, 100)))
      ret = true;

    if (ClearJudge (14, completePercent()))
      ret = true;

    return ret;
  }

  /// Play開始時実績解除
  public bool PlayAchive() {
    bool ret = false;

    if (ClearJudge (2, totalPlay))
      ret = true;

    // Every character is checked even after one clears, so all clear markers update in one pass.
    for (int i = 1; i <= 10; i++) {
      if (CharacterClear (i))
        ret = true;
    }

    if (ClearJudge (15, totalGoal))
      ret = true;

    if (ClearJudge (16, kEnemyPlay))
      ret = true;

    if (ClearJudge (17, gameOver))
      ret = true;

    return ret;
  }

  void ComfirmClearQuest() {
    HomeAchive ();
    PlayAchive ();
  }

  void GetPlayerPrefs() {

    // Types and counters are loaded from index 1 up to 11; index 0 is never filled from saved
    // data.
    for (int i = 1; i < 12; i++) {
      changeUseDeco (i, PlayerPrefs.GetInt ("PrefsUseDeco" + i, 0));

      pcount [i] = PlayerPrefs.GetInt ("PrefsPlayCount" + i, 0);
      gcount [i] = PlayerPrefs.GetInt ("PrefsGoalCount" + i, 0);

      totalPlay += pcount[i];
      totalGoal += gcount [i];

    }
    

    // A missing tutorial key means the tutorial has not been finished.
    tutorialFlag = (PlayerPrefs.GetInt ("PrefsTutorial", 0) == 0);
    reviewFlag = (PlayerPrefs.GetInt ("PrefsReview", 0) == 1);

    loginCount = PlayerPrefs.GetInt ("PrefsLoginCount", 0);
    loginDay = PlayerPrefs.GetString ("PrefsLoginDay", DateTime.Today.ToString ());

    timeStamp = PlayerPrefs.GetString ("PrefsTimeStamp");

    level = PlayerPrefs.GetInt ("PrefsLevel", 0);
    exp = PlayerPrefs.GetInt ("PrefsExp", 0);
    chara = PlayerPrefs.GetInt ("PrefsChara", 1);
    coin = PlayerPrefs.GetInt ("PrefsCoin", 0);
    gameOver = PlayerPrefs.GetInt ("PrefsGameOver", 0);

    kEnemyHome = PlayerPrefs.GetInt ("PrefsKnockHomeEnemy", 0);
    kEnemyPlay = PlayerPrefs.GetInt ("PrefsKnockPlayEnemy", 0);

    wallType = PlayerPrefs.GetInt ("PrefsWallType", 0);

    easyGoal = PlayerPrefs.GetInt ("PrefsEasy", 0);
    normalGoal = PlayerPrefs.GetInt ("PrefsNomal", 0);
    hardGoal = PlayerPrefs.GetInt ("PrefsHard", 0);

    // Runs once, guarded by its own key, and seeds the normal-mode goal count from the total goals
    // counted above.
    if (PlayerPrefs.GetInt ("PrefsTotalChangeToNomal", 0) == 0) {
      normalGoal = totalGoal;
      PlayerPrefs.SetInt ("PrefsNomal", normalGoal);

      // ゲーム１：通常：仕様変更前パッチ
      PlayerPrefs.SetInt ("PrefsTotalChangeToNomal", 1);
      PlayerPrefs.Save ();
    }

    // Type 0 is marked as unused, since decorations start at type 1.
    useDecos [0] = -1;

    for (int type = 1; type < 12; type++) {
      int[] mDecos = new int[4];

      for (int i = 0; i <= 3; i++) {
        if (i == 0) {
          mDecos [i] = 1;
        } else {
          // Slots 1 to 3 come from saved data, and each owned one adds to decoCount, which
          // completePercent uses.
          mDecos [i] = PlayerPrefs.GetInt (string.Format ("PrefsMyDeco{0:d}_{1:d}", type, i), 0);
          if (mDecos [i] != 0) {
            decoCount++;
          }
        }
      }

      myDecos [type] = mDecos;
    }

    for (int i = 0; i < items.Length; ++i) {
      items [i] = PlayerPrefs.GetInt ("PrefsItemCount" + i, 0);
    }


    for (int i = 0; i < questAchive.Length; ++i) {
      questAchive [i] = PlayerPrefs.GetInt ("PrefsQuestAchive" + i, 0);
    }

    // 1 means enabled and is the default; getBgmFlag and getSeFlag report true when the stored
    // value is 0, which is what the mute lines use.
    bgmFlag = PlayerPrefs.GetInt ("BGMONOFF", 1);
    seFlag = PlayerPrefs.GetInt ("SEONOFF", 1);
  }

  void SetPlayerPrefs() {
    // ユーザー情報
    PlayerPrefs.SetInt ("PrefsChara", chara);
    PlayerPrefs.SetInt ("PrefsCoin", coin);
    PlayerPrefs.SetInt ("PrefsGameOver", gameOver);
    PlayerPrefs.SetInt ("PrefsKnockHomeEnemy", kEnemyHome);
    PlayerPrefs.SetInt ("PrefsKnockPlayEnemy", kEnemyPlay);

    PlayerPrefs.SetInt ("PrefsWallType", wallType);

    PlayerPrefs.SetInt ("BGMONOFF", bgmFlag);
    PlayerPrefs.SetInt ("SEONOFF", seFlag);

    PlayerPrefs.Save ();
  }

  int bgmFlag;
  int seFlag;

  public bool getBgmFlag() {
    // True means muted, matching AudioSource.mute rather than "music on".
    return bgmFlag == 0;
  }

  public bool turnBgmFlag() {
    // Toggles between 0 and 1 and applies the mute at once; it is saved only by SetPlayerPrefs.
    bgmFlag = bgmFlag == 0 ? 1 : 0;
    bool flag = getBgmFlag ();
    audioBGM.mute = flag;
    return flag;
  }

  public bool getSeFlag() {
    return seFlag == 0;
  }

  public bool turnSeFlag() {
    seFlag = seFlag == 0 ? 1 : 0;
    bool flag = getSeFlag ();
    audioSE.mute = flag;
    return flag;
  }

  public void ChangeBGM(PlayAudio audio) {
    if (playAudio == audio)
      return;

    if (audio == PlayAudio.stop)
      audioBGM.Pause ();
    else {
      // The clip array is indexed by enum order, so aClipBGM must have clips in slots 0 (opening)
      // to 7 (ending); stop only pauses.
      audioBGM.clip = aClipBGM [(int)audio];
      audioBGM.Play ();
    }

    playAudio = audio;
  }

  public void ChangeGameBGM() {
    // Modes outside 0 to 2 leave the current music unchanged.
    switch (gameMode) {
    case 0:
      ChangeBGM (PlayAudio.easy);
      break;
    case 1:
      ChangeBGM (PlayAudio.normal);
      break;
    case 2:
      ChangeBGM (PlayAudio.hard);
      break;
    }
  }

  public void PauseBGM() {
    audioBGM.Pause ();
  }

  public void ResumeBGM() {
    audioBGM.Play ();
  }

  public void ButtonSE() {audioSE.PlayOneShot (buttonSE);}
  public void CoinSE() {audioSE.PlayOneShot (coinSE);}

  public void NextTalkSE() {audioSE.PlayOneShot (nextTalkSE);}
  public void EncountSE() {audioSE.PlayOneShot (encountSE);}
  public void TapSE() {audioSE.PlayOneShot (winSE);}
  public void SplashSE() {audioSE.PlayOneShot (splashSE);}

  public void LvGaugeSE() {audioSE.PlayOneShot (lvGaugeSE);}
  public void DialogSE() {audioSE.PlayOneShot (dialogSE);}
  public void LevelSE() {audioSE.PlayOneShot (levelSE);}

  public void AnimalSE() {audioSE.PlayOneShot (animalSE);}
  /// <summary>
  /// Jump and pie sounds play at reduced volume scales, 0.25 and 0.5.
  /// </summary>
  public void JumpSE() {audioSE.PlayOneShot (jumpSE, 0.25f);}
  public void DamageSE() {audioSE.PlayOneShot (damageSE);}
  public void PieSE() {audioSE.PlayOneShot (pieSE, 0.5f);}
  public void FeverSE() {audioSE.PlayOneShot (feverSE);}
  public void ClearSE() {audioSE.PlayOneShot (clearSE);}
  public void GameStartSE() {audioSE.PlayOneShot (gameStartSE);}
  public void GameOverSE() {audioSE.PlayOneShot (gameOverSE);}

  public void PostFaceBook() {
    string filePath = string.Empty;
    string message = string.Empty;
    // On mobile the screenshot is read from persistentDataPath; on other platforms a relative file
    // name is used.
    switch (Application.platform) {
      case RuntimePlatform.IPhonePlayer:
        filePath = Application.persistentDataPath + "/screenshot.png";
        message = "【AppStore】\nhttp://store-link.example/ios";
        break;
      case RuntimePlatform.Android:
        filePath = Application.persistentDataPath + "/screenshot.png";
        message = "【GooglePlay】\nhttp://store-link.example/android";
        break;

      default:
        filePath = "screenshot.png";
        message = "【GooglePlay】\nhttp://store-link.example/android";
        break;
    }

    SocialConnector.PostMessage(SocialConnector.ServiceType.Facebook, 
                                string.Format("◆◇タマと駄菓子屋ものがたり◇◆（育成×アクションゲームアプリ）\n{0}" ,message), 
                                string.Empty,
                                filePath);
  }

  public void PostTwitter() {
    string filePath = string.Empty;
    string message = string.Empty;
    switch (Application.platform) {
    case RuntimePlatform.IPhonePlayer:
      filePath = Application.persistentDataPath + "/screenshot.png";
      message = "【AppStore】\nhttp://store-link.example/ios";
      break;
    case RuntimePlatform.Android:
      filePath = Application.persistentDataPath + "/screenshot.png";
      message = "【GooglePlay】\nhttp://store-link.example/android";
      break;

    default:
      filePath = "screenshot.png";
      message = "【GooglePlay】\nhttp://store-link.example/android";
      break;
    }

    // Same message and image logic as PostFaceBook, sent to Twitter instead.
    SocialConnector.PostMessage(SocialConnector.ServiceType.Twitter, 
                                string.Format("◆◇タマと駄菓子屋ものがたり◇◆（育成×アクションゲームアプリ）\n{0}" ,message), 
                                string.Empty,
                                filePath);
  }

  public void LevelUPReview() {
    // Saving the review flag stops LevelUPEnd from showing the review dialog again; the reward is
    // five of item 0.
    reviewFlag = true;
    PlayerPrefs.SetInt ("PrefsReview", 1);

    addItem (0,5);

    OpenURL ();
  }

  public void OpenURL() {
    string url = string.Empty;
    switch (Application.platform) {
    case RuntimePlatform.IPhonePlayer:
      url = "http://store-link.example/ios";
      break;
    case RuntimePlatform.Android:
      url = "http://store-link.example/android";
      break;
    default:
      // On platforms other than iPhone and Android the URL stays empty.
      url = string.Empty;
      break;
    }
    Application.OpenURL (url);
  }

  public void CharaPostFaceBook(int num) {
    // Posting is blocked while messageFlag is set; WaitTime clears it two seconds later, so rapid
    // taps start only one post.
    if (messageFlag)
      return;

    messageFlag = true;
    Invoke ("WaitTime", 2f);
    screenShot.PostFaceBook (num);
  }

  public void CharaPostTwitter(int num) {
    if (messageFlag)
      return;

    messageFlag = true;
    Invoke ("WaitTime", 2f);
    screenShot.PostTwitter (num);
  }

  void OnApplicationQuit () {
    // Nothing is saved on quit during the tutorial; the first save is made by TutorialEnd.
    if (tutorialFlag)
      return;

    SetTimeStamp ();
    SetPlayerPrefs (); /// PlayerPrefsへ保存



    /// アプリ終了時にiTunesストアの購入を許可した場合は行う
    if (purcharseFlag)
      PurchaseCheck ();
  }

  public string GetTimeStamp() {
    return timeStamp;
  }

  public void SetTimeStamp() {
    if (tutorialFlag)
      return;
    // Stores the wall-clock time together with the home screen's stamina and enemy timers so they
    // can be measured against it later.
    timeStamp = DateTime.Now.ToString ();
    PlayerPrefs.SetString ("PrefsTimeStamp", timeStamp);
    PlayerPrefs.SetInt ("PrefsLifeTime", Home.lifeTime);
    PlayerPrefs.SetInt ("PrefsLifeCount", Home.lifeCount);
    PlayerPrefs.SetInt ("PrefsEnemyTime", Home.enemyTime);
    PlayerPrefs.Save ();
  }

  void OnApplicationPause(bool pauseStatus) {
    // Pausing saves state; resuming re-reads purchases, then notifies any onItemCount subscriber.
    if(pauseStatus){
      SetPlayerPrefs ();
    } else {
      PurchaseCheck ();
      /// 外部から商品購入を行わせることの出来る場合は、Deleagateにメソッドを渡すこと
      if(onItemCount != null) onItemCount();
    }
  }

  public void SelectWallAd() {
    showWallAd ();
  }

  private void showAdcropsAd() {
    PlayerPrefs.SetString ("ChkAppListView", "value");
    // Sets the ChkAppListView key before calling the plugin binding.
    Binding.ChkAppListView ();
  }

  public void showWallAd() {
    ButtonSE ();
    APUnityPluginSetting setting = new APUnityPluginSetting();
    setting.setParam(APUnityPluginSetting.AndroidAppKey, "YOUR_APPLIPROMOTION_APP_KEY");
    setting.setParam(APUnityPluginSetting.isClose, true);
    APUnityPlugin.ShowAppliPromotionWall (setting);
  }

  public void ShowReward() {
    ButtonSE ();
    metaps.SendMessage ("showOfferWall");
  }

  public void OpenPurchase() {
    purcharseFlag = true;
    appCCloud.Purchase.OpenPurchaseView ();
  }

  public void PurchaseCheck() {

    /// 消費系
    items[0] = appCCloud.Purchase.GetItemCount ("watch");
    items[1] = appCCloud.Purchase.GetItemCount ("life");

    /// 買い切り系
    string [] buyItem = { "enemy_drop_coin_plus", "life_time_half", "enemy_advent_count_plus4", "delete_ad" };
    

    for (int i = 2; i < 6; i++) {

      int id = i - 2;

      // A one-time item not owned locally but reported by the service is granted with a bonus of
      // item 0: 8 for ad removal, 6 for the others; owned items just have their effect reapplied.
      if (items [i] == 0) {
        if (appCCloud.Purchase.GetItemCount (buyItem [id]) == 1) {
        
          addItem (i, 1);

          /// 初回ボーナス
          if (id == 3)
            addItem (0, 8);
          else
            addItem (0, 6);
        }
      } else if (i != 5) { // 広告消し以外の機能は効果を再取得
        Home.ShowFeverItem (id);
      } else {
        adDeleteFlag = true;
      }
    }

    // Only the two consumable counts are saved here; addItem already saves any newly granted item.
    PlayerPrefs.SetInt ("PrefsItemCount" + 0, items[0]);
    PlayerPrefs.SetInt ("PrefsItemCount" + 1, items[1]);
    PlayerPrefs.Save ();
  }

  /// <summary>
  /// 世界ランキング画面へ
  /// </summary>
  public void OnRanking() {
    if (Kayac.Lobi.SDK.LobiCoreBridge.IsReady()) {
      // The home knock count is sent before the ranking screen opens, and both steps happen only
      // when the SDK is ready.
      Kayac.Lobi.SDK.LobiRankingAPIBridge.SendRanking(this.name, "SendRankingCallback","homeknock", kEnemyHome) ;
      Kayac.Lobi.SDK.LobiRankingBridge.PresentRanking () ;
    }

  }
  /// <summary>
  /// Receives the result of SendRanking, which names this object and this method; the body is
  /// empty, so results are ignored.
  /// </summary>
  private void SendRankingCallback(string message) {
  }

  private void GetRankingCallback(string message) {
  }

  private void GetRankingListCallback(string message) {
  }

  private void SetAppLinkListenerCallback(string data) {
  }
}
