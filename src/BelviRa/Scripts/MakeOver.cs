/*
 * Runs the decoration screen: picking a variant for a decoration type, previewing it, buying
 * locked variants with coins and applying the choice. type holds the decoration type, number the
 * current unlocked variant and buyNumber the locked variant on offer. ShowDecorations reads type
 * and number from a sprite name. ChangeViewSprite sends each tap to the select or buy panel, and
 * SelectClose or Buy pass the result to GameManager. CloseMakeOver runs on every enable and
 * restores the closed layout.
 */
using UnityEngine;

public class MakeOver : MonoBehaviour {

	[SerializeField] private Number myCoin;
	[SerializeField] private Number price;

	[HideInInspector] public int type;
	private int number;
	private int buyNumber;

	[SerializeField] private Transform selectedMark;
	[SerializeField] private Transform selectMark;
	[SerializeField] private Transform grid;
	
	[SerializeField] private UISprite view;
	[SerializeField] private UISprite[] thumbnail;
	[SerializeField] private GameObject[] locks;
	[SerializeField] private GameObject frame;
	[SerializeField] private GameObject background;
	[SerializeField] private GameObject dText;
	[SerializeField] private GameObject subtitle;
	[SerializeField] private GameObject thumbnailView;
	[SerializeField] private GameObject BuyView;
	[SerializeField] private UILabel itemDescript;
	[SerializeField] private UILabel catBalloon;
	[SerializeField] private GameObject anchorR;
	[SerializeField] private Number compNum;

	//　デコレーション 　　　　　         0,  1,　　　2,　　　3
	[SerializeField] private int[][] decoPrice = new int[][]{
		new int[1],// 0ダミー
		new int[]{0, 1200, 1200, 1200},// いもうと
		new int[]{0, 1000, 1000, 1000},// ねえさん
		new int[]{0, 1200, 2400, 4000},// おにいさん
		new int[]{0, 6000, 6000, 6000},// 伯爵
		new int[]{0, 3000, 5000, 7000},// 先生
		new int[]{0, 2000, 2000, 2000},// アビ
		new int[]{0, 1200, 3000, 6000},// 腐犬
		new int[]{0, 1200, 2400, 4000},// カフカ
		new int[]{0, 3600, 3600, 3600},// ちびアビ
		new int[]{0, 3000, 3000, 3000},// ワルいにいさん
		new int[]{0, 6000, 12000,18000} // ジーフ
	};
	
	private void OnEnable () {
		CloseMakeOver();
	}
	
	private void Start () {
		// The completion percentage is drawn once here and again after each successful purchase.
		SetPercent();
	}

	//--------------------------------------------------------------------------
	// 　デコレーション選択
	//--------------------------------------------------------------------------
	public void ShowDecorations(string spriteName){
		// The panel opens before the early return, so tapping the decoration already in view just
		// reopens it without parsing again.
		anchorR.SetActive(false);
		frame.SetActive(true);
		background.SetActive(true);
		dText.SetActive(false);
		subtitle.SetActive(true);
		if(view.spriteName.Equals(spriteName)){
			return;
		}
		Debug.Log("spriteName : "+spriteName);
		// The name must end in two type digits, one separator and one variant digit. For
		// decoration03_2, last-4 reads 03 and last-1 reads 2, giving type 3 and number 2. Other
		// shapes make int.Parse throw.
		int last = spriteName.Length;
		type = int.Parse(spriteName.Substring(last-4,2));
		number = int.Parse(spriteName.Substring(last-1,1));
		
		ChangeViewSprite(grid.GetChild(number));
		// This copy comes after ChangeViewSprite, which moves selectMark only when the variant is
		// unlocked.
		selectedMark.position = selectMark.position;
		ChangeSprite(type,number);
		ChangeThumbnail();
	}
	
	//--------------------------------------------------------------------------
	// 　デコレーションサムネイル変更
	//--------------------------------------------------------------------------
	private void ChangeThumbnail(){
		// locks and thumbnail match variants 1, 2, 3 in array order. Variant 0 has no entry, and a
		// lock shows for each variant GameManager reports as locked.
		int count = 1;
		foreach(GameObject obj in locks){
			obj.SetActive(
				!(SingletonMonoBehaviourFast<GameManager>.Instance.getMyDecoAnlock(type, count++))
				);
		}
		count = 1;
		foreach(UISprite sprite in thumbnail){
			sprite.spriteName = string.Format("d_icon{0:d2}_{1:d}",type,count++);
		}
	}
	
	//--------------------------------------------------------------------------
	// 　鏡面デコ変更
	//--------------------------------------------------------------------------
	public void ChangeViewSprite(Transform tr){
		// The tapped transform's name must be the plain variant number.
		int spNum = int.Parse(tr.name);
		if(	SingletonMonoBehaviourFast<GameManager>.Instance.getMyDecoAnlock(type,spNum) ){
			Debug.Log("ANLOCK : "+spNum);
			// Only an unlocked variant becomes number. A locked one goes into buyNumber, so the
			// current choice stays untouched until it is bought and adopted.
			number = spNum;
			selectMark.position = tr.position;
			ShowSelectView();
			
			if( spNum == 0 ){
				catBalloon.text = "特殊効果なし";
			}else{
				catBalloon.text = SingletonMonoBehaviourFast<GameManager>.Instance.getDecoParamText(type, spNum);
			}
		}else{
			Debug.Log("LOCK : "+spNum);
			buyNumber = spNum;
			ShowBuyView();
			
		}
		// The preview changes even for a locked variant, so the player sees what is for sale.
		ChangeSprite(type,spNum);
	}
	
	//--------------------------------------------------------------------------
	// 　デコレーション描画変更
	//--------------------------------------------------------------------------
	private void ChangeSprite(int type,int spNum){
		// Variant 0 shows the full sprite with its longer side fitted to 180 at the same aspect,
		// so a 360 by 240 sprite becomes 180 by 120. Other variants use a fixed 160 square icon.
		if( spNum == 0 ){
			view.spriteName = string.Format("decoration{0:d2}_0",type);
			view.MakePixelPerfect();
			float aspect = view.aspectRatio;
			if( view.width > view.height ){
				view.width = 180;
				view.height = Mathf.RoundToInt(180 / aspect);
			}else{
				view.height = 180;
				view.width = Mathf.RoundToInt(180 * aspect);
			}
		}else{
			view.spriteName = string.Format("d_icon{0:d2}_{1:d}",type,spNum);
			view.height = 160;
			view.width = 160;
		}
	}
	
	//--------------------------------------------------------------------------
	// 　デコレーションリストからの選択
	//--------------------------------------------------------------------------
	private void ShowSelectView(){
		// Redrawing with number means a cancelled or failed purchase brings the preview back to
		// the current variant.
		ChangeSprite(type,number);
		thumbnailView.SetActive(true);
		BuyView.SetActive(false);
		view.transform.parent.localPositionXY( -170f, 50f);
	}
	
	//--------------------------------------------------------------------------
	// 　未解放デコの選択
	//--------------------------------------------------------------------------
	private void ShowBuyView(){
		thumbnailView.SetActive(false);
		BuyView.SetActive(true);
		itemDescript.text = SingletonMonoBehaviourFast<GameManager>.Instance.getDecoParamText(type,buyNumber);
		myCoin.setNumber(SingletonMonoBehaviourFast<GameManager>.Instance.getMyCoin());
		price.setNumber(decoPrice[type][buyNumber]);
		// The buy panel lifts the preview to the centre, and ShowSelectView moves it back left.
		view.transform.parent.localPositionXY( 0f, 70f);
	}
	
	//--------------------------------------------------------------------------
	// 　デコの選択完了
	//--------------------------------------------------------------------------
	public void SelectClose(){
		selectedMark.position = selectMark.position;
		// The choice is stored in GameManager before the panel closes.
		SingletonMonoBehaviourFast<GameManager>.Instance.changeUseDeco(type,number);
		CloseMakeOver();
	}
	
	//--------------------------------------------------------------------------
	// 　未解放デコを購入
	//--------------------------------------------------------------------------
	public void Buy(){
		// The bool returned by buyMyDeco, given the decoPrice entry, picks the success or failure
		// branch.
		if(SingletonMonoBehaviourFast<GameManager>.Instance.buyMyDeco(type,buyNumber, decoPrice[type][buyNumber])){
			// 購入成功
			SetPercent();
			// number still holds the earlier variant, so the preview returns to it; BuyChange is
			// what adopts the bought one.
			ShowSelectView();
			ChangeThumbnail();
			SingletonMonoBehaviourFast<GameManager>.Instance.dialog.BuySuccess();
			// The event label carries only the variant number, such as deco2, without the type.
			GAEvent buyEvent = new GAEvent("Buy","deco"+buyNumber);
			GoogleAnalytics.instance.Add(buyEvent);
			GoogleAnalytics.instance.Dispatch();
		}else{
			// お金足りない
			ShowSelectView();
			SingletonMonoBehaviourFast<GameManager>.Instance.dialog.BuyFailed();
		}
	}
	
	//--------------------------------------------------------------------------
	// 　購入後自動選択
	//--------------------------------------------------------------------------
	public void BuyChange(){
		Debug.Log("BuyChange : "+buyNumber);
		// Makes the bought variant current, then saves it and closes through SelectClose.
		number = buyNumber;
		SelectClose();
	}
	
	//--------------------------------------------------------------------------
	// 　コンプリート率表示
	//--------------------------------------------------------------------------
	private void SetPercent(){
		compNum.setNumber( SingletonMonoBehaviourFast<GameManager>.Instance.completePercent() );
	}
	
	//--------------------------------------------------------------------------
	// 　デコ購入キャンセル
	//--------------------------------------------------------------------------
	public void CancelBuy(){
		ShowSelectView();
	}
	
	//--------------------------------------------------------------------------
	// 　デコ選択終了
	//--------------------------------------------------------------------------
	public void CloseMakeOver(){
		// This is the layout every OnEnable starts from.
		anchorR.SetActive(true);
		frame.SetActive(false);
		background.SetActive(false);
		dText.SetActive(true);
		subtitle.SetActive(false);
	}
	
}
