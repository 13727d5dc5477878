/*
 * Plays the story screens from JSON text resources parsed with LitJson: opening and ending picture
 * pages, tutorial steps, and two-character chapter dialogue. Each mode's start method loads its
 * list, sets num to 0 and endNum to the list length, then calls its step method (NextPage, Next or
 * NextTalk) to show entry num and advance. One more call after the last entry releases the list
 * and moves on. The modes share this cursor, so only one can run at a time, and ChapterEnd chains
 * them using mainStory, opEnd, edEnd, selectNum and the GameManager level.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

[System.Serializable]
public class OpEdData{
	public string picture;
	public string message;
}

[System.Serializable]
public class TutorialData{
	public string icon;
	public bool action;
	public string message;
}

[System.Serializable]
public class ScenarioData{
	/// <summary>
	/// cLeft and cRight become sprite names with a talk_ prefix, so a value of a shows talk_a.
	/// fadeIn takes precedence over grayout, and grayout true lights the left speaker while graying
	/// the right.
	/// </summary>
	public string cLeft;
	public string cRight;
	public bool grayout;
	public string message;
	
	public bool fadeIn;
	public bool fadeOut;
	public bool blackOut;
}

public class Scenario : MonoBehaviour {
	
	[SerializeField] private bool tutorialDebug;

	[SerializeField] private bool mainStory;
	[SerializeField] private bool opEnd;
	[SerializeField] private bool edEnd;

	[SerializeField] private Color gray;
	
	[SerializeField] private GameObject oped;
	[SerializeField] private GameObject tutorial;
	[SerializeField] private GameObject chapter;
	
	/// <summary>
	/// num indexes the next entry in whichever list is active, and endNum is that list's length.
	/// selectNum keeps the chapter given to SelectChapterStart for use in ChapterEnd.
	/// </summary>
	private int num, selectNum, endNum;
	
	private List<OpEdData> opedData;
	private List<TutorialData> tutorialData;
	private List<ScenarioData> scenarioData;
	
	//OPED
	[SerializeField] private UILabel page;
	[SerializeField] private UISprite picture;
	
	//TUTORIAL
	[SerializeField] private UISprite icon;
	[SerializeField] private UILabel message;
	[SerializeField] private bool action;
	
	//chapter
	[SerializeField] private GameObject enter;
	[SerializeField] private UILabel talk;
	[SerializeField] private UISprite leftChara;
	[SerializeField] private UISprite rightChara;
	[SerializeField] private UISprite blackout;
	
	/// <summary>
	/// Set while a fade or blackout tween runs, so NextTalk ignores taps until the tween's
	/// completion handler clears it.
	/// </summary>
	private bool animeFlag;
	
	void OpeningStart(){
		if(tutorialDebug){
			EpsodeOneEnd();
		}else{
			oped.SetActive(true);
			chapter.SetActive(false);
			tutorial.SetActive(false);
			
			LoadOpEd("Opening");
			
			num = 0;
			endNum = opedData.Count;
			
			NextPage();
		}
	}
	
	void EndingStart(){
		oped.SetActive(true);
		chapter.SetActive(false);
		
		// Marks the ending as playing, so the ChapterEnd reached after its last page closes the
		// story instead of starting the ending again.
		edEnd = true;
		
		LoadOpEd("Ending");
		
		SingletonMonoBehaviourFast<GameManager>.Instance.ChangeBGM(GameManager.PlayAudio.ending);
		
		num = 0;
		endNum = opedData.Count;
			
		NextPage();
	}
	
	void TutorialStart(){
		oped.SetActive(false);
		
		chapter.SetActive(false);
		tutorial.SetActive(true);
		
		SingletonMonoBehaviourFast<GameManager>.Instance.TapIgnore(true);
		SingletonMonoBehaviourFast<GameManager>.Instance.Home.gameObject.SetActive(true);
		
		LoadTutorial();
		
		num = 0;
		endNum = tutorialData.Count;
		
		Next();
	}
	
	void TutorialActionEnd(){
		// Restores what the action steps changed: taps are ignored again, this object's collider
		// comes back on after step 16 disabled it, the enter prompt is shown, and action is
		// cleared so Next can proceed.
		if(!SingletonMonoBehaviourFast<GameManager>.Instance.tapIgnore)SingletonMonoBehaviourFast<GameManager>.Instance.TapIgnore(true);
		GetComponent<Collider>().enabled = true;

		enter.SetActive(true);
		action = false;
		Next();
	}
	
	void Next(){
		if(action)return;
		
		SingletonMonoBehaviourFast<GameManager>.Instance.NextTalkSE();
		
		if(num != endNum){
			icon.spriteName = tutorialData[num].icon;
			message.text = tutorialData[num].message;
			action = tutorialData[num].action;
			
			if(action){
				Debug.Log("action : " + num);
				enter.SetActive(false);
				// num is still the index of the step just shown. Steps 1, 16 and 23 start a home
				// action with the given duration, steps 4 and 6 let taps through, and other action
				// steps only hide the enter prompt.
				switch(num){
				case 1:
					SingletonMonoBehaviourFast<GameManager>.Instance.Home.TutorialActionStart(2.0f);
					break;
				case 4:
					SingletonMonoBehaviourFast<GameManager>.Instance.TapIgnore(false);
					break;
				case 6:
					SingletonMonoBehaviourFast<GameManager>.Instance.TapIgnore(false);
					break;
				case 16: //ダブルタップ有効化
					GetComponent<Collider>().enabled = false;
					SingletonMonoBehaviourFast<GameManager>.Instance.Home.TutorialActionStart(1.0f);
					break;
				case 23:
					SingletonMonoBehaviourFast<GameManager>.Instance.Home.TutorialActionStart(1.0f);
					break;
				}		
			}
	
			num++;
			
		}else{
			tutorialData.Clear();
			tutorialData = null;

			SingletonMonoBehaviourFast<GameManager>.Instance.TutorialEnd();
			SingletonMonoBehaviourFast<GameManager>.Instance.HomePartStart();
			
			SingletonMonoBehaviourFast<GameManager>.Instance.Home.LoadingEnd();
			
			gameObject.SetActive(false);
		}
	}
	
	public void NextPage(){
		SingletonMonoBehaviourFast<GameManager>.Instance.NextTalkSE();
		
		if(num != endNum){
			picture.spriteName = opedData[num].picture;
			page.text = opedData[num].message;
			num++;
		}else{
			opedData.Clear();
			opedData = null;

			ChapterEnd();
		}
		
	}
	
	void OpeningEnd(){
		mainStory = true;
		opEnd = true;
		NormalChapterStart(1);
	}
	
	void EpsodeOneEnd(){
		TutorialStart();
	}
	
	void EndingEnd(){
		edEnd = false;
		gameObject.SetActive(false);
		SingletonMonoBehaviourFast<GameManager>.Instance.EndingEnd();
	}
	
	void SelectEnd(){
		gameObject.SetActive(false);
	}
	
	void ChapterStart(){
		int number = SingletonMonoBehaviourFast<GameManager>.Instance.getLevel();
		
		Debug.Log ("ChapterStart : " + number);
		GAEvent gAEvent = new GAEvent ("Chapter", number.ToString());
		GoogleAnalytics.instance.Add (gAEvent);
		GoogleAnalytics.instance.Dispatch ();

		mainStory = true;
		SelectChapterStart(number);
	}
	
	void NormalChapterStart(int number){
		oped.SetActive(false);
		chapter.SetActive(true);
		tutorial.SetActive(false);
		
		LoadScenario(number);
		
		num = 0;
		endNum = scenarioData.Count;
		
		NextTalk();
	}
	
	void SelectChapterStart(int number){
		selectNum = number;
		
		if(number == 0){
			OpeningStart();
		}else{
			NormalChapterStart(number);
		}

	}
	
	void ChapterEnd(){
		// mainStory is cleared before the level switch. Trace for level 11 with edEnd false:
		// mainStory is set back, EndingStart sets edEnd and plays the ending pages, and the
		// ChapterEnd that follows them loads EndingEnd.
		if(mainStory)
		{
			mainStory = false;

			switch(SingletonMonoBehaviourFast<GameManager>.Instance.getLevel()){
			// At level 1, the first pass (opEnd false) loads OpeningEnd to play chapter 1. The
			// pass after it loads EpsodeOneEnd, which starts the tutorial.
			case 1:
				//EpsodeOne　INTRO
				if(opEnd)
				{
					SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStart(EpsodeOneEnd);
				}else{
					SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStartAuto(OpeningEnd);
				}
				break;
			case 11:
				//Ending
				if(edEnd)
				{
					SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStart(EndingEnd);
				}else{
					mainStory = true;
					EndingStart();
				}
				break;
			default:
				//通常ストーリー
				SingletonMonoBehaviourFast<GameManager>.Instance.LoadingAuto(SelectEnd, SingletonMonoBehaviourFast<GameManager>.Instance.LevelUPEnd); 
				break;
			}
		}else{
			// Without mainStory, only chapter 11 plays the ending pages afterward. Their own
			// ChapterEnd then sees edEnd, clears it and closes.
			if(selectNum != 11){
				SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStartAuto(SelectEnd);
			}else{
				if(edEnd)
				{
					edEnd = false;
					SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStartAuto(SelectEnd);
				}else{
					EndingStart();
				}
			}
		}
	}
	
	void NextTalk(){
		if(animeFlag)return;
		
		SingletonMonoBehaviourFast<GameManager>.Instance.NextTalkSE();
		
		if(num != endNum){
			
			//Grayout Setting
			if(scenarioData[num].fadeIn){
				rightChara.color = Color.white;
				rightChara.alpha = 0.0f;
			}else if(scenarioData[num].grayout){
				leftChara.color = Color.white;
				rightChara.color = gray;
			}else{
				rightChara.color = Color.white;
				leftChara.color = gray;
			}
			
			leftChara.spriteName = "talk_" + scenarioData[num].cLeft;
			rightChara.spriteName = "talk_" + scenarioData[num].cRight;
			leftChara.MakePixelPerfect();
			rightChara.MakePixelPerfect();

			
			talk.text = scenarioData[num].message;
			
			//FadeIn
			if(scenarioData[num].fadeIn){
				Debug.Log("FADE IN");
				animeFlag = true;
				iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1.0f, "time", 2.0f, "onupdate", "UpdateHandler", "oncomplete", "CompleteHandler"));
			}
			//FadeOut
			if(scenarioData[num].fadeOut)
			{
				Debug.Log("FADE OUT");
				animeFlag = true;
				iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 2.0f, "onupdate", "UpdateHandler", "oncomplete", "CompleteHandler"));
			}
			//BlackOut
			if(scenarioData[num].blackOut)
			{
				Debug.Log("BLACK OUT");
				animeFlag = true;
				blackout.gameObject.SetActive(true);

				// BlackOut only starts a tween, so num has already advanced when BlackIn calls
				// NextTalk, and the row after the blackout row appears behind the black screen.
				BlackOut();
			}
				
			num++;
		}else{
			Debug.Log("Chapter END");
			
			scenarioData.Clear();
			scenarioData = null;
			
			ChapterEnd();
		}
		
	}
	
	void UpdateHandler( float value ){
		rightChara.alpha = value;
     }  
	
	void CompleteHandler(){
		Debug.Log("FADE COMPLETE");
		animeFlag = false;
	}
	
	void BlackOut(){
		// Fades the blackout sprite in over 1.5 seconds. BlackIn then hides the talk label, shows
		// the next row and fades the sprite back out, and CompleteHandlerB restores the label.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1.5f, "onupdate", "UpdateHandlerB", "oncomplete", "BlackIn"));
	}
	
	void BlackIn(){
		talk.gameObject.SetActive(false);
		animeFlag = false;
		NextTalk();
		
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 1.5f, "onupdate", "UpdateHandlerB", "oncomplete", "CompleteHandlerB"));
	}
	
	void UpdateHandlerB( float value ){
		blackout.alpha = value;
     }  
	
	void CompleteHandlerB(){
		Debug.Log("BALCK OUT COMPLETE");
		talk.gameObject.SetActive(true);
		blackout.gameObject.SetActive(false);
	}
	
	//TEXTファイルから文字列取得
	void LoadOpEd(string fileName){
		// Loads a copy of the named text asset from Resources and parses it as a JSON array,
		// replacing the previous list.
		TextAsset json = Instantiate(Resources.Load("OpEd/" + fileName)) as TextAsset;
		
		opedData = new List<OpEdData>();
		opedData.AddRange(JsonMapper.ToObject<OpEdData[]>(json.text));
	}
	
	void LoadTutorial(){
		
		TextAsset json = Instantiate(Resources.Load("Tutorial")) as TextAsset;
		
		tutorialData = new List<TutorialData>();
		tutorialData.AddRange(JsonMapper.ToObject<TutorialData[]>(json.text));
	}
	
	void LoadScenario(int number){
		string fileName = "Scenario" + number.ToString();
			
		TextAsset json = Instantiate(Resources.Load("Scenerios/" + fileName)) as TextAsset;
		
		scenarioData = new List<ScenarioData>();
		scenarioData.AddRange(JsonMapper.ToObject<ScenarioData[]>(json.text));
	
		Debug.Log("LoadScenario : " + fileName);
	}
}
