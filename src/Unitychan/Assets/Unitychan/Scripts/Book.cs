/*
 * Character book screen. OnEnable unlocks thumbnails up to the player's level, at most ten, and
 * reveals the secret eleventh entry once 64 quests are cleared. SelectChara opens a detail dialog
 * for a character number, and ChangeCharacter commits that choice and moves the selection mark.
 */
using UnityEngine;

public class Book : MonoBehaviour {

	[SerializeField] int tempNum;
	[HideInInspector] public int selectTemp;
	[SerializeField] Transform selectMark;
	[SerializeField] Transform grid;
	[SerializeField] UISprite[] icons;
	[SerializeField] UISprite[] names;
	bool secretFlag;
	[SerializeField] GameObject dialog;
	[SerializeField] Number playCount;
	[SerializeField] Number goalCount;
	[SerializeField] UISprite cName;
	[SerializeField] UILabel cLabel;
	[SerializeField] GameObject chara;

	[SerializeField] GameObject rewardBtn;

	void OnEnable () {

		// Level 1 gives index 0, and level 11 or above caps at index 9, the tenth slot. tempNum
		// remembers the highest slot already unlocked, so later enables redo only from there.
		int lv = Mathf.Min(SingletonMonoBehaviourFast<GameManager>.Instance.getLevel() - 1, 9);
		if(lv != tempNum) {
			// Example: with tempNum 2 and level 5, lv is 4, so slots 2 to 4 get colliders and the
			// names c03 to c05.
			for(int i = tempNum; i <= lv; i++) {

				grid.GetChild(i).GetComponent<BoxCollider>().enabled = true;
				names[i].spriteName = string.Format("thumbnail_c{0:d2}_n", i + 1);
				icons[i].spriteName = string.Format("thumbnail_c{0:d2}", i + 1);
				names[i].MakePixelPerfect();
				icons[i].MakePixelPerfect();

			}
			tempNum = lv;
		}

		ChangeMarkPosition(SingletonMonoBehaviourFast<GameManager>.Instance.getChara());

		// Nothing here clears secretFlag, so once revealed the slot stays revealed for this
		// object's lifetime.
		if(!secretFlag) {
			if(SingletonMonoBehaviourFast<GameManager>.Instance.getQuestClearCount() >= 64) {
				secretFlag = true;
				names[10].spriteName = "thumbnail_c11_n";
				icons[10].spriteName = "thumbnail_c11";
				names[10].MakePixelPerfect();
				icons[10].MakePixelPerfect();
			}
		}

	}

	/// <summary>
	/// number is a one-based character id given as text, and cTexts is indexed by id minus one; a
	/// non-numeric string makes int.Parse throw.
	/// </summary>
	public void SelectChara (string number) {

		int cNumber = int.Parse(number);

		dialog.SetActive(true);
		playCount.setNumber(SingletonMonoBehaviourFast<GameManager>.Instance.getPlayCount(cNumber));
		goalCount.setNumber(SingletonMonoBehaviourFast<GameManager>.Instance.getGoalCount(cNumber));
		cName.spriteName = string.Format("thumbnail_c{0:d2}_n", cNumber);
		cName.MakePixelPerfect();
		cLabel.text = SingletonMonoBehaviourFast<GameManager>.Instance.cTexts[cNumber - 1];
		chara.SendMessage("ChangCharacter", cNumber);
		selectTemp = cNumber;
	}

	public void ChangeCharacter () {
		SingletonMonoBehaviourFast<GameManager>.Instance.setChara(selectTemp);
		ChangeMarkPosition(selectTemp);
		HideDialog();
	}

	/// <summary>
	/// Grid children are in character order, so id 1 is child 0; the mark sits 10 units above the
	/// slot.
	/// </summary>
	void ChangeMarkPosition (int number) {
		selectMark.position = grid.GetChild(number - 1).position;
		selectMark.addLocalPositionY(10f);
	}

	/// <summary>
	/// Before the unlock, the secret slot opens the GameManager's dialog instead of the details.
	/// </summary>
	public void ChangeSecretCharacter () {
		if(secretFlag) {
			SelectChara("11");
		} else {
			SingletonMonoBehaviourFast<GameManager>.Instance.dialog.Complete();
		}
	}

	
	public void HideDialog () {
		dialog.SetActive(false);
	}
}
