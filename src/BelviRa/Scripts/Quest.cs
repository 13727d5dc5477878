/*
 * Lists quests over three scroll pages and pays their rewards. For each quest, GameManager's
 * achieve count picks the current tier. That tier indexes questCount for the goal, rewardCount for
 * the amount and irregular for a reward kind that varies by tier. Once the count reaches the
 * number of goals, the button shows Acquired. getItem pays a tier, advances the quest with
 * nextQuest and redraws its button. Paging moves the scroll bar in steps of 0.5, either by tween
 * or by drag, and both routes end in ChangeButton, which syncs page and the arrows.
 */
using UnityEngine;

public class Quest : MonoBehaviour {

	/// <summary>
	/// Set while a page tween runs, so taps are ignored until CompleteHandler clears it.
	/// </summary>
	private bool btnFlag;
	private int page = 1;
	private string centerName = string.Empty;

	[SerializeField] private UIScrollBar scroll;
	[SerializeField] private UICenterOnChild grid;

	[SerializeField] private GameObject preBtn;
	[SerializeField] private GameObject nextBtn;

	/// <summary>
	/// Reward kind per quest: 0 coins, 1 and 2 the item slots paid in getItem, and 3 marks a kind
	/// taken from irregular when the button is drawn.
	/// </summary>
	[SerializeField] private int[] rewardType;
	/// <summary>
	/// Reward kind per tier, indexed by achieve count rather than by quest.
	/// </summary>
	[SerializeField] private int[] irregular;
	[SerializeField] private Transform[] clears;
	[SerializeField] private UILabel[] questLabel;
	[SerializeField] private UILabel[] feeLabel;
	
	[SerializeField] private UISprite rewardIcon1;

	//--------------------------------------------------------------------------
	private string[] questText = new string[]{
		"ゲームを\n{0}日プレイしよう",				// 0
		"こどもたちを\n{0}人タップしよう",			// 1
		"鈴集め大会に\n{0}回挑戦",					// 2
		"タマで\n鈴集め大会に\n{0}回挑戦",			// 3
		"お面タマで\n鈴集め大会に\n{0}回挑戦",		// 4
		"ナウいタマで\n鈴集め大会に\n{0}回挑戦",		// 5
		"塔っぽいタマで\n鈴集め大会に\n{0}回挑戦",		// 6
		"お祭りタマで\n鈴集め大会に\n{0}回挑戦",		// 7
		"テレビなタマで\n鈴集め大会に\n{0}回挑戦",		// 8
		"怪獣タマで\n鈴集め大会に\n{0}回挑戦",			// 9
		"ワルいタマで\n鈴集め大会に\n{0}回挑戦",		// 10
		"地球タマで\n鈴集め大会に\n{0}回挑戦",			// 11
		"ヒーロータマで\n鈴集め大会に\n{0}回挑戦",		// 12
		"タマコンプリート率\n{0}%",					// 13
		"駄菓子コンプリート率\n{0}%",					// 14
		"鈴集め大会\nクリア回数 {0}回",				// 15
		"鈴集め大会中に\n邪魔者を\n踏んだ回数{0}体",	// 16
		"ゲームオーバー回数\n{0}回"					// 17
	};
	
	//--------------------------------------------------------------------------
	
	private int[][] rewardCount = new int[][]{
		new int[]{1,1,500,2,2,1000,3},	// デイリー
		new int[]{300,500,1000,1500,2000},// タマ
		new int[]{800,1200,1600},// デイリー
		new int[]{100, 200, 300},// トロフィー
		new int[]{120, 240, 360},// トロフィー
		new int[]{140, 280, 420},// トロフィー
		new int[]{160, 320, 480},// トロフィー
		new int[]{180, 360, 540},// トロフィー
		new int[]{200, 400, 600},// トロフィー
		new int[]{220, 440, 660},// トロフィー
		new int[]{240, 480, 720},// トロフィー
		new int[]{260, 520, 780},// トロフィー
		new int[]{280, 560, 840},// トロフィー
		new int[]{1, 2, 3, 4, 5},
		new int[]{1, 2, 3, 4, 3},
		new int[]{1, 3, 5},
		new int[]{500, 1000, 2000},
		new int[]{300, 500, 1000}
	};
	
	/// <summary>
	/// Shows the clear marker for quest num, and getItem hides it again after paying.
	/// </summary>
	public void QuestClear(int num){
		Debug.Log("QuestClear : "+num);
		clears[num].gameObject.SetActive(true);
	}
	
	void Start () {
		grid.onFinished = OnScrollFinished;
	}

	void OnEnable () {
		// HomeAchive is called before the buttons are redrawn on each enable.
		SingletonMonoBehaviourFast<GameManager>.Instance.HomeAchive();
		for(int i=0; i<questLabel.Length; i++){
			ChangeQuestButton(i);
		}
	}
	
	private void ChangeQuestButton(int number){
		int achive = SingletonMonoBehaviourFast<GameManager>.Instance.getQuestAchive(number);
		// An achieve count at the end means every tier was taken. With three goals, a count of 3
		// shows Acquired and skips lookups that would run past the arrays.
		if(achive >= SingletonMonoBehaviourFast<GameManager>.Instance.questCount[number].Length){
			// The label's parent must have a child named Acquired.
			questLabel[number].transform.parent.FindChild("Acquired").gameObject.SetActive(true);
		}else{
			questLabel[number].text = string.Format(questText[number], SingletonMonoBehaviourFast<GameManager>.Instance.questCount[number][achive] );
			// Example: quest 16 at tier 1 shows +1000.
			feeLabel[number].text = string.Format("+{0}", rewardCount[number][achive]);
			int rewardType = this.rewardType[number];
			// Every kind-3 quest writes to the single rewardIcon1, and the coin icon is drawn at
			// 0.75 scale. Values of irregular outside 0 to 2 leave the icon as it was.
			if(rewardType == 3){
				switch(irregular[achive]){
				case 0:
					rewardIcon1.spriteName = "coin";
					rewardIcon1.transform.setScaleXY( 0.75f );
					break;
				case 1:
					rewardIcon1.spriteName = "quest_item_1";
					rewardIcon1.transform.setScaleXY( 1f );
					break;
				case 2:
					rewardIcon1.spriteName = "quest_item_2";
					rewardIcon1.transform.setScaleXY( 1f );
					break;
				}
			}
		}
	}
	
	public void getItem(Transform tr){
		SingletonMonoBehaviourFast<GameManager>.Instance.dialog.GetItem();
		// The tapped object's name is the quest number.
		int num = int.Parse(tr.name);
		Debug.Log("Number : "+num);
		int achive = SingletonMonoBehaviourFast<GameManager>.Instance.getQuestAchive(num);
		
		int rewardType;
		// Quest 0 takes its kind per tier from irregular, and other quests use a fixed kind. For
		// example, quest 0 at tier 2 pays 500 of kind irregular[2].
		if(num == 0){
			rewardType = irregular[achive];
		}else{
			rewardType = this.rewardType[num];
		}
		
		int count = rewardCount[num][achive];
		// Kinds outside 0 to 2 pay nothing, but the quest still advances below.
		switch( rewardType ){
		case 0:// コイン
			Debug.Log("Coin  : "+count);
			SingletonMonoBehaviourFast<GameManager>.Instance.addMyCoin(count);
			break;
		case 1:// ストップウォッチ
			Debug.Log("Watch : "+count);
			SingletonMonoBehaviourFast<GameManager>.Instance.addItem(0,count);
			break;
		case 2:// ソースせんべい
			Debug.Log("Pie   : "+count);
			SingletonMonoBehaviourFast<GameManager>.Instance.addItem(1,count);
			break;
		}
		
		// The order matters: nextQuest must advance the tier before ChangeQuestButton reads it
		// again.
		clears[num].gameObject.SetActive(false);
		SingletonMonoBehaviourFast<GameManager>.Instance.nextQuest(num);
		ChangeQuestButton(num);
	}
	
	
	#region ボタン切替
	//--------------------------------------------------------------------------
	// 　ボタン切替
	//--------------------------------------------------------------------------
	
	public void NextPage(){
		// page is not clamped here; the arrows hidden on Page1 and Page3 keep it within 1 to 3.
		if(btnFlag){
			return;
		}
		btnFlag = true;
		page++;
		movePage();
	}
	
	public void PrePage(){
		if(btnFlag){
			return;
		}
		btnFlag = true;
		page--;
		movePage();
	}
	
	private void movePage(){
		// Tweens scroll.value to 0.5 times (page - 1) over half a second, so page 1 maps to 0,
		// page 2 to 0.5 and page 3 to 1. iTween calls UpdateHandler and CompleteHandler by name on
		// this object.
		iTween.ValueTo (gameObject, iTween.Hash ("from",scroll.value,
		                                         "to",0.5f * (page-1),
		                                         "time",0.5f, 
		                                         "onupdate","UpdateHandler", 
		                                         "oncomplete","CompleteHandler",
		                                         "easetype",iTween.EaseType.linear));
	}
	
	private void UpdateHandler(float v){
		scroll.value = v;
	}
	
	private void CompleteHandler(){
		Debug.Log("CompleteHandler : Page"+page);
		ChangeButton(string.Format("Page{0}",page));
		btnFlag = false;
	}
	
	private void OnScrollFinished(){
		// Runs when a drag settles, and an unchanged centre is skipped.
		string center = grid.centeredObject.name;
		if(centerName.Equals(center)){
			return;
		}
		Debug.Log("OnScrollFinished : "+center);
		ChangeButton(center);
	}
	
	private void ChangeButton(string center){
		centerName = center;
		// A name other than Page1 to Page3 leaves page and the arrows as they were, but the name
		// is still stored.
		switch(centerName){
		case "Page1":
			page = 1;
			preBtn .SetActive(false);
			nextBtn.SetActive(true);
			break;
		case "Page2":
			page = 2;
			preBtn .SetActive(true);
			nextBtn.SetActive(true);
			break;
		case "Page3":
			page = 3;
			preBtn .SetActive(true);
			nextBtn.SetActive(false);
			break;
		}
		
		// Snaps the bar to the exact page value, which removes any offset left by a drag.
		scroll.value = 0.5f * (page-1);
	}
	#endregion
}
