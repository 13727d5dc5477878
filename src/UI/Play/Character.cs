/*
 * Switches the sprite to "chara" plus a two-digit number, so 3 gives "chara03", then resizes it.
 */
using UnityEngine;

public class Character : MonoBehaviour {

	[SerializeField] protected UISprite chara;

	//衣装 number に着替える
	public void ChangCharacter(int number){
		chara.spriteName = string.Format("chara{0:d2}", number);
		chara.MakePixelPerfect();
	}
}
