/*
 * Shows one of four sub-screens, each a child of screens named after its ScreenName value, and
 * hides the rest. Opening from Null hides the left banner and shows the sub UI, then reveals the
 * screen in a loading callback. Switching between sub-screens hides the old child and reveals the
 * new one directly. HideSubScreen closes through another loading callback that restores home music
 * and the banner and resets sName to Null.
 */
using UnityEngine;

public class SubUI : MonoBehaviour {
	
	enum ScreenName {
		Null, Book, Story, Shop, Quest
	}
	
	[SerializeField] ScreenName sName;
	
	[SerializeField] private Transform screens;
	
	[SerializeField] private GameObject background;
	[SerializeField] private GameObject anchorL;
	[SerializeField] private UISprite mainTitle;
	[SerializeField] private UISprite subTitle;
	
	//いずれかの画面が表示される
	//残りの画面は全て非表示
	
	public void ShowBookScreen(){
		ChangeSubScreenUI(ScreenName.Book);
	}
	
	public void ShowStoryScreen(){
		ChangeSubScreenUI(ScreenName.Story);
	}
	
	public void ShowShopScreen(){
		ChangeSubScreenUI(ScreenName.Shop);
	}
	
	public void ShowQuestScreen(){
		ChangeSubScreenUI(ScreenName.Quest);
	}
	
	public void ShowMakeOver(){
		screens.FindChild("Makeover").gameObject.SetActive(true);
	}
	
	public void HideMakeOver(){
		screens.FindChild("Makeover").gameObject.SetActive(false);
	}
	
	void ChangeSubScreenUI(ScreenName screen){
		// Asking for the screen already shown does nothing.
		if(sName == screen)return;
		
		if(sName == ScreenName.Null){
			sName = screen;
			SingletonMonoBehaviourFast<GameManager>.Instance.HideAdfuriBannerLeft();
			SingletonMonoBehaviourFast<GameManager>.Instance.Home.ShowSubUI();
			SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStartAuto(ShowSubScreen);
		}else{
			screens.FindChild(sName.ToString()).gameObject.SetActive(false);
			sName = screen;
			ShowSubScreen();
		}
	}
	
	void ShowSubScreen(){
		SingletonMonoBehaviourFast<GameManager>.Instance.AdfurikunInterCall(20);
		SingletonMonoBehaviourFast<GameManager>.Instance.ChangeBGM(GameManager.PlayAudio.menu);
		SingletonMonoBehaviourFast<GameManager>.Instance.HideAdfuriBannerLeft();
		// Titles come from the enum position: Book is 1, which gives pagetitle_tx01a and
		// pagetitle_tx01b.
		mainTitle.spriteName = string.Format("pagetitle_tx0{0:d}a", (int)sName);
		subTitle.spriteName = string.Format("pagetitle_tx0{0:d}b", (int)sName);
		anchorL.SetActive(true);
		background.SetActive(true);
		
		mainTitle.MakePixelPerfect();
		subTitle.MakePixelPerfect();
		
		screens.FindChild(sName.ToString()).gameObject.SetActive(true);
	}
	
	public void HideSubScreen(){
		SingletonMonoBehaviourFast<GameManager>.Instance.LoadingStartAuto(HideSubLoadingStart);
		
	}
	
	public void HideSubLoadingStart(){
		SingletonMonoBehaviourFast<GameManager>.Instance.ChangeBGM(GameManager.PlayAudio.home);
		SingletonMonoBehaviourFast<GameManager>.Instance.ShowAdfuriBannerLeft();
		anchorL.SetActive(false);
		background.SetActive(false);
		
		// The Null check keeps a second hide from looking up a child named Null.
		if(sName != ScreenName.Null){
			screens.FindChild(sName.ToString()).gameObject.SetActive(false);
			sName = ScreenName.Null;
		}
		
	}
}
