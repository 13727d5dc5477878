/*
 * Shows the result screen. ShowResult records whether the run was cleared and activates the
 * object. OnEnable then reads the coin and experience bonuses, shows or hides their badges with
 * digit sprites, and asks the GameManager to end loading with ShowAnimation as the callback.
 * ShowAnimation works out the final totals from PlayPart's counts plus the bonuses and displays
 * them.
 */
using UnityEngine;

public class Result : MonoBehaviour {

	[SerializeField]GameObject ui;
	[SerializeField]UISprite nameSp;
	[SerializeField]UISprite charaSp;
	[SerializeField]GameObject cBalloon;
	[SerializeField]Number play;
	[SerializeField]Number goal;
	[SerializeField]Number exp;
	[SerializeField]Number coin;

	[SerializeField]GameObject expBonus1;
	[SerializeField]GameObject expBonus2;
	[SerializeField]GameObject expBnousC;
	[SerializeField]GameObject coinBonus1;
	[SerializeField]GameObject CoinBonusC;


	[SerializeField]UISprite expPercent10;
	[SerializeField]UISprite expPlus1;
	[SerializeField]UISprite expPlus10;
	[SerializeField]UISprite coinPlus1;
	[SerializeField]UISprite coinPlus10;

	[SerializeField]UISprite clearExpPercent10;
	[SerializeField]UISprite clearCoinPercent10;

	[SerializeField]int eBonus1;
	[SerializeField]int eBonus2;
	[SerializeField]int cBonus;
	[SerializeField]int[] clearBonus;

	[HideInInspector] public int sumExp;
	public int sumCoin;
	bool clear;

	public void ShowResult (bool clearFlag) {
		// Must be set before SetActive, because activation runs OnEnable, which reads clear.
		clear = clearFlag;
		gameObject.SetActive(true);
		charaSp.spriteName =string.Format("kekka_c{0:d2}",SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
		nameSp.spriteName =string.Format("kekka_n{0:d2}",SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
		cBalloon.SetActive(SingletonMonoBehaviourFast<GameManager>.Instance.PlayAchive());
	}


	void OnEnable () {

		cBonus = SingletonMonoBehaviourFast<GameManager>.Instance.getCoinBonus();
		eBonus1 = SingletonMonoBehaviourFast<GameManager>.Instance.getExpBonus1();
		eBonus2 = SingletonMonoBehaviourFast<GameManager>.Instance.getExpBonus2();

		if(cBonus != 0) {
			coinBonus1.SetActive(true);
			// The bonus is split into digit sprites: a cBonus of 25 gives bonus_num5 for ones and
			// bonus_num2 for tens.
			coinPlus1.spriteName = string.Format("bonus_num{0}", cBonus % 10);
			coinPlus10.spriteName = string.Format("bonus_num{0}", cBonus / 10);
		} else {
			coinBonus1.SetActive(false);
		}

		if(eBonus1 != 0) {
			expBonus1.SetActive(true);
			expPlus1.spriteName = string.Format("bonus_num{0}", eBonus1 % 10);
			expPlus10.spriteName = string.Format("bonus_num{0}", eBonus1 / 10);
		} else {
			expBonus1.SetActive(false);
		}

		if(eBonus2 != 0) {
			expBonus2.SetActive(true);
			// This badge shows only the tens digit, so a bonus of 20 shows bonus_num2.
			expPercent10.spriteName = string.Format("bonus_num{0}", eBonus2 / 10);
		} else {
			expBonus2.SetActive(false);
		}

		if(clear) {
			expBnousC.SetActive(true);
			CoinBonusC.SetActive(true);
			// clearBonus is indexed by gameMode, so it needs an entry for each mode.
			clearExpPercent10.spriteName = string.Format("bonus_num{0}", clearBonus[SingletonMonoBehaviourFast<GameManager>.Instance.gameMode] / 10);
			clearCoinPercent10.spriteName = string.Format("bonus_num{0}", clearBonus[SingletonMonoBehaviourFast<GameManager>.Instance.gameMode] / 10);
		} else {
			expBnousC.SetActive(false);
			CoinBonusC.SetActive(false);
		}
		SingletonMonoBehaviourFast<GameManager>.Instance.LoadingEnd(ShowAnimation);
	}

	/// <summary>
	/// Hides the inner UI so it stays hidden until ShowAnimation runs on the next display.
	/// </summary>
	void OnDisable () {
		ui.SetActive(false);
	}

	void ShowAnimation () {
		ui.SetActive(true);
		SingletonMonoBehaviourFast<GameManager>.Instance.AdfurikunInterCall(60,1f);
		play.setCount(SingletonMonoBehaviourFast<GameManager>.Instance.getPlayCount());
		goal.setCount(SingletonMonoBehaviourFast<GameManager>.Instance.getGoalCount());
		// Example: eCount 40, eBonus1 5 and eBonus2 10 give 45, plus ceil(4.5) = 5, which makes
		// 50; a clear bonus of 20 then adds 10 for 60. Coins get only the flat bonus and the clear
		// percentage.
		sumExp = Mathf.CeilToInt(SingletonMonoBehaviourFast<GameManager>.Instance.Play.eCount + eBonus1);
		sumExp += Mathf.CeilToInt(sumExp * (eBonus2 * 0.01f));
		sumCoin = SingletonMonoBehaviourFast<GameManager>.Instance.Play.cCount + cBonus;

		if(clear) {
			sumExp += Mathf.CeilToInt(sumExp * (clearBonus[SingletonMonoBehaviourFast<GameManager>.Instance.gameMode] * 0.01f));
			sumCoin += Mathf.CeilToInt(sumCoin * (clearBonus[SingletonMonoBehaviourFast<GameManager>.Instance.gameMode] * 0.01f));
		}

		exp.setCount(sumExp);
		coin.setCount(sumCoin);
	}

}
