/*
 * Base pickup behaviour: getItem disables the collider so one touch counts once and shows the
 * effect sprite. About 0.2 seconds later it hides the object and restores the item sprite, and
 * OnEnable turns the collider back on.
 */
using UnityEngine;

public class Item : MonoBehaviour {
	
	[SerializeField] private UISprite mySprite;
	[SerializeField] private string itemName;
	[SerializeField] private string effectName;
	
	void OnEnable(){
		GetComponent<Collider2D>().enabled = true;
	}
	
	protected void getItem(){
		GetComponent<Collider2D>().enabled = false;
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
