/*
 * Drives one modal dialog at a time. Each public opener closes any open dialog, records the
 * current dialog in dName, adjusts the frame, labels and close button, and then calls ShowDialog.
 * ShowDialog activates the frames child whose name equals the dName text and plays an opening
 * animation, and while it plays AFlag blocks every other open or close request. HideDialog undoes
 * the openers' layout changes, advances the chapter after a level-up dialog and releases the
 * screenshot texture.
 */
using UnityEngine;
using System.Collections;

public class Dialog : MonoBehaviour 
{
  /// <summary>
  /// Each member's ToString text must match a child name under frames, because ShowDialog and
  /// HideDialog look up the panel by that name.
  /// </summary>
  private enum DialogName
  {
    Null = 0,
    dState,
    dMessage,
    dBuyMessage,
    dLevelUP,
    dReview,
    dSetting,
    dSelect,
    dDaily,
    dCredit,
    dEERecommend,
    dLERecommend,
    dEnemyItem,
    dLifeItem,
    dUseItem,
    dScreenShot
  }

  /// <summary>
  /// Holds the current dialog; Null means none is open, so the openers skip HideDialog.
  /// </summary>
  private DialogName dName;

  /// <summary>
  /// True while the opening animation plays, and every opener and HideDialog return early while it
  /// is set.
  /// </summary>
  [SerializeField]
  private bool AFlag = false;
  [SerializeField]
  private UISprite frameSp;
  [SerializeField]
  private Transform frames;
  [SerializeField]
  private GameObject blackBack;
  [SerializeField]
  private GameObject closeBtn;
  [SerializeField]
  private UISprite closeBtnSp;
  [SerializeField]
  private UILabel txtLabel;
  /// <summary>
  /// Item index read by UseItem; the recovery-item openers set it to 0 or 1.
  /// </summary>
  [SerializeField]
  private int itemNum;
  [SerializeField]
  private UISprite bItem;
  [SerializeField]
  private UISprite aItem;
  [SerializeField]
  private UILabel tLabel;
  [SerializeField]
  private UILabel bLabel;
  [SerializeField]
  private UILabel aLabel;
  [SerializeField]
  private string[] titleText;
  [SerializeField]
  private string[] itemName;
  [SerializeField]
  private UISprite bonusItem;
  [SerializeField]
  private UITexture texture;
  [SerializeField]
  private GameObject levelUPChara;

  //購入後のメッセージ
  public void BuySuccess()
  {
    // Every opener follows this pattern: it ignores the call mid-animation, then closes any open
    // dialog so that its layout changes are reset first.
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    dName = DialogName.dBuyMessage;    
    ShowSmallDialog(105f);
  }

  //コインが足りないときの表示
  public void BuyFailed()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    txtLabel.text = "所持コインが足りません!";
    // The label height follows the line count: short messages use 5, and the longer unlock lists
    // use 32 or 34.
    txtLabel.transform.localPositionY(5f);
    dName = DialogName.dMessage;    
    ShowSmallDialog(0);    
  }

  public void GetItem()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    txtLabel.text = "クエストクリアおめでとう！\nアイテムを受け取りました";
    txtLabel.transform.localPositionY(5f);
    dName = DialogName.dMessage;    
    ShowSmallDialog(0);
  }

  public void NoItem()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    txtLabel.text = "アイテムを所持していません!";
    txtLabel.transform.localPositionY(5f);
    dName = DialogName.dMessage;
    ShowSmallDialog(0);
  }

  public void NotClear()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    txtLabel.text = "このクエストは\nまだクリアしていません!";
    txtLabel.transform.localPositionY(5f);
    dName = DialogName.dMessage;
    ShowSmallDialog(0);
  }

  public void Complete()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    txtLabel.text = "シークレットタマ\n▼解放条件▼\n★エンディングを見る\n★クエストを全てクリア\n★お菓子をコンプリート";
    txtLabel.transform.localPositionY(32f);
    dName = DialogName.dMessage;    
    ShowSmallDialog(0);
  }

  public void StoryComplete()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    txtLabel.text = "ゲームクリアおめでとう！\nシークレットタマの解放を目指そう♪\n▼解放条件▼\n★エンディングを見る（達成！）\n★クエストを全てクリア\n★お菓子をコンプリート";
    txtLabel.transform.localPositionY(34f);
    dName = DialogName.dMessage;    
    ShowSmallDialog(0);
  }

  public void UseItem()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();
    
    // The close button is hidden here, and HideDialog shows it again.
    closeBtn.SetActive(false);
    
    bItem.spriteName = itemName[itemNum];    
    aItem.spriteName = itemName[itemNum];
    tLabel.text = titleText[itemNum];
    // The count is read before useItem runs, so bLabel shows the count before use and aLabel shows
    // the value useItem returns.
    bLabel.text = GameManager.Instance.getItem(itemNum) + "コ";
    aLabel.text = GameManager.Instance.useItem(itemNum) + "コ";
    
    dName = DialogName.dUseItem;
    ShowSmallDialog(0);
  }

  public void EnemyRecoveryItem()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    //アイテムを持っていないとき
    if (GameManager.Instance.getItem(0) == 0)
    {
      // dName is already Null after the HideDialog call above, so NoItem opens its message
      // directly.
      NoItem();
      return;
    }

    // Kept for a later UseItem call.
    itemNum = 0;
    dName = DialogName.dEnemyItem;
    closeBtn.transform.localPositionX(105f);
    ShowDialog();
  }

  public void LifeRecoveryItem()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    //アイテムを持っていないとき
    if (GameManager.Instance.getItem(1) == 0)
    {
      NoItem();
      return;
    }

    itemNum = 1;
    dName = DialogName.dLifeItem;
    closeBtn.transform.localPositionX(105f);
    ShowDialog();
  }

  public void EnemyEmptyRecommend()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();        
     
    dName = DialogName.dEERecommend;
    GameManager.Instance.AdfurikunInterCall(60, 0.75f);
    ShowDialog();
  }

  public void LifeEmptyRecommend()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    dName = DialogName.dLERecommend;
    ShowDialog();
  }

  public void DailyBonus(int num)
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    dName = DialogName.dDaily;
    // For num 3 the sprite name is item_03.
    bonusItem.spriteName ="item_0"+num;
    bonusItem.MakePixelPerfect();
    ShowDialog();
  }

  public void ShowState()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    closeBtn.SetActive(false);
    dName = DialogName.dState;
    ShowDialog();
  }

  public void ShowSettingDialog()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    dName = DialogName.dSetting;
    ShowDialog();
  }

  public void ShowCreditDialog()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    dName = DialogName.dCredit;
    ShowDialog();
  }

  public void ShowSelect()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    // Swaps the close button to a cancel sprite; HideDialog restores close_bt.
    closeBtn.GetComponent<UIButton>().normalSprite = "cancel_bt";
    closeBtnSp.spriteName = "cancel_bt";
    dName = DialogName.dSelect;
    ShowDialog();
  }

  public void ShowLevelUPDialog()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    closeBtn.transform.localPositionX(180f);
    dName = DialogName.dLevelUP;
    ShowDialog();
    GameManager.Instance.LevelSE();
    // Passes the current level to the ChangCharacter message on the level-up character object.
    levelUPChara.SendMessage("ChangCharacter", GameManager.Instance.getLevel());
  }

  public void ShowReviewDialog()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    dName = DialogName.dReview;
    closeBtn.SetActive(false);
    ShowDialog();
  }

  public void ShowScreenShotDialog()
  {
    if (AFlag)
      return;

    if (dName != DialogName.Null)
      HideDialog();

    closeBtn.transform.localPositionX(180f);
    dName = DialogName.dScreenShot;

    GameManager.Instance.ScreenShot(texture);
  }

  /// <summary>
  /// Narrows the frame from 768 to 650, shifts frames 25 to the right and places the close button
  /// at (x, -105). HideDialog restores 768, 0 and (0, -135).
  /// </summary>
  private void ShowSmallDialog(float x)
  {
    frameSp.width = 650;
    frames.localPositionX(25f);
    closeBtn.transform.localPositionXY(x, -105f);
    ShowDialog();
  }

  /// <summary>
  /// dName must already name a child of frames. This blocks taps through GameManager, shows the
  /// dark backdrop and sets AFlag before the animation starts.
  /// </summary>
  public void ShowDialog()
  {
		GameManager.Instance.DialogSE ();
		GameManager.Instance.TapIgnore(true);
    blackBack.SetActive(true);

    AFlag = true;
    frames.gameObject.SetActive(true);
    frames.FindChild(dName.ToString()).gameObject.SetActive(true);
    StartCoroutine("DialogAnimation"); 
  }

  private IEnumerator DialogAnimation()
  {    
    GetComponent<Animation>().Play("DialogAnimation");

    // Polls once per frame until the animation ends, then allows the next open or close.
    while (GetComponent<Animation>().isPlaying)
      yield return null;

    AFlag = false;
  }

  public void HideDialog()
  {
    // Close requests made during the opening animation are dropped, not queued.
    if (AFlag)
      return;

		GameManager.Instance.TapIgnore(false);
    closeBtn.GetComponent<UIButton>().normalSprite = "close_bt";
    closeBtnSp.spriteName = "close_bt";
    blackBack.SetActive(false);
    frames.gameObject.SetActive(false);
    frameSp.width = 768;
    frames.FindChild(dName.ToString()).gameObject.SetActive(false);
    frames.localPositionX(0f);
    closeBtn.SetActive(true);
    closeBtn.transform.localPositionXY(0, -135f);

    // Closing the level-up dialog advances to the next chapter.
    if (dName == DialogName.dLevelUP)
      GameManager.Instance.NextChapter();

    // Releases any screenshot texture and marks that no dialog is open.
    texture.mainTexture = null;
    dName = DialogName.Null;
  }
}
