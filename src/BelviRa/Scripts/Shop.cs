/*
 * Shows the shop's item counts and pages. Start fills two counters and turns off the button
 * collider for each of items 2 to 5 whose count is above 0. It then hands ItemCountChange to
 * GameManager as onItemCount, so later enables and count changes redo the same refresh. Paging
 * follows the tween and centring flow used by the quest screen, in steps of 0.5 per page, but it
 * does not snap the bar at the end.
 */
using UnityEngine;

public class Shop : MonoBehaviour {
	
	private bool btnFlag;
	private int page = 1;
	private string centerName = string.Empty;
	
	/// <summary>
	/// Unity runs OnEnable before Start, so on the first enable ItemCountChange does nothing until
	/// Start sets this flag and does the first fill itself.
	/// </summary>
	private bool startFlag;

	[SerializeField] private UIScrollBar scroll;
	[SerializeField] private UICenterOnChild grid;

	[SerializeField] private GameObject preBtn;
	[SerializeField] private GameObject nextBtn;
	
	[SerializeField] private Number item1;
	[SerializeField] private Number item2;
	[SerializeField] private BoxCollider[] box;
	[SerializeField] private UIButton[] btns;
	
	[SerializeField] private GameObject rewardBtn;

	#region ボタン切替
	//--------------------------------------------------------------------------
	// 　ボタン切替
	//--------------------------------------------------------------------------
	void Start () {
		startFlag = true;
		grid.onFinished = OnScrollFinished;
		
		item1.setCount( SingletonMonoBehaviourFast<GameManager>.Instance.getItem(0) );
		item2.setCount( SingletonMonoBehaviourFast<GameManager>.Instance.getItem(1) );
		
		// Items 2 to 5 map to box and btns entries 0 to 3, so both arrays need four entries; for
		// example, item 4 changes entry 2.
		for(int i=2; i<6; i++){
			if( SingletonMonoBehaviourFast<GameManager>.Instance.getItem(i) > 0 ){
				ButtonChange(i-2);
			}
		}
		// Plain assignment replaces whatever onItemCount held before.
		SingletonMonoBehaviourFast<GameManager>.Instance.onItemCount = ItemCountChange;
	}
	
	private void OnEnable () {
		ItemCountChange();
	}
	
	public void ItemCountChange(){
		if( startFlag ){
			Debug.Log("Shop : ItemCountChange");
			item1.setCount( SingletonMonoBehaviourFast<GameManager>.Instance.getItem(0) );
			item2.setCount( SingletonMonoBehaviourFast<GameManager>.Instance.getItem(1) );
			for(int i=2; i<6; i++){
				if( SingletonMonoBehaviourFast<GameManager>.Instance.getItem(i) > 0 ){
					ButtonChange(i-2);
				}
			}
		}
	}
	
	private void ButtonChange(int number){
		// This switch goes only one way: nothing here turns the collider back on if a count later
		// drops to 0.
		box[number].enabled = false;
		btns[number].OnEnabled();
	}
	
	/// <summary>
	/// A second tap during the half-second tween is ignored. page is not clamped and relies on the
	/// arrows hidden at either end.
	/// </summary>
	public void NextPage(){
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
		string center = grid.centeredObject.name;
		if(centerName.Equals(center)){
			return;
		}
		Debug.Log("OnScrollFinished : "+center);
		ChangeButton(center);
	}
	
	/// <summary>
	/// Unlike the quest screen, scroll.value is not reset afterward, so after a drag the bar stays
	/// where the centring left it.
	/// </summary>
	private void ChangeButton(string center){
		centerName = center;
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
	}
	#endregion
}
