using UnityEngine;

public class Item : MonoBehaviour {
	
	[SerializeField] private UISprite mySprite;
	[SerializeField] private string itemName;
	[SerializeField] private string effectName;
	
	protected void getItem(){
		mySprite.spriteName = effectName;
		mySprite.MakePixelPerfect();
		
		Invoke("showEffect", 0.2f);
	}
	
	void showEffect(){
		gameObject.SetActive(false);
		mySprite.spriteName = itemName;
		mySprite.MakePixelPerfect();
	}
}
