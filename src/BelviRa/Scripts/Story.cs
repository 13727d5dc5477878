/*
 * Shows chapter texts up to the player's level and opens a chosen chapter. SelectStory ignores
 * chapters beyond what is revealed, then starts loading with ShowStory as the callback, which
 * plays selectNum.
 */
using UnityEngine;

public class Story : MonoBehaviour {

	[SerializeField] private Transform glide;
	[SerializeField] private string[] texts;
	[SerializeField] private UILabel[] labels;
	private int tempNum;
	private int selectNum;

	private void OnEnable () {
		int num = SingletonMonoBehaviourFast<GameManager>.Instance.getLevel();
		if(num != tempNum){
			// Starts from tempNum, so the last revealed label is rewritten; going from level 2 to
			// 4 fills labels 2, 3 and 4.
			for(int i=tempNum; i<=num; i++){
				labels[i].text = texts[i];
			}
			tempNum = num;
		}
	}
	
	public void SelectStory(string number){
		selectNum = int.Parse(number);
		Debug.Log("SelectStory : "+number);
		if(selectNum > tempNum){
			return;
		}
		SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStartAuto(ShowStory);
	}
	
	private void ShowStory(){
		Debug.Log("Story : ShowStory");
		SingletonMonoBehaviourFast<GameManager>.Instance.ScenarioMessage( "SelectChapterStart" , selectNum);
	}
}
