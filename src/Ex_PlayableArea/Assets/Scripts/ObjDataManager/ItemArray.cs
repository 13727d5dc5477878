/*
 * Holds item layout patterns set in the inspector and hands out a random one of each kind. Awake
 * packs the serialized arrays into the short, long and special tables. OnEnable then limits how
 * much of the short and long tables can be picked, according to the GameManager's gameMode.
 */
using UnityEngine;

public class ItemArray : MonoBehaviour {


	[SerializeField] float spriteWidth;
	[SerializeField] float spriteHeight;
	[SerializeField][Range(1, 10)] int countX;
	[SerializeField][Range(1, 10)] int countY;
	[SerializeField][Range(1, 10)] int tempX;
	[SerializeField][Range(1, 10)] int tempY;
	/// <summary>
	/// Overwritten in OnEnable, so the value set in the inspector is never used for picking.
	/// </summary>
	[SerializeField] int shortMax;
	[SerializeField] int longMax;
	[SerializeField] float spaceX;
	[SerializeField] float  spaceY;
	[SerializeField] GameObject objParent; 
	[SerializeField] GameObject createObj; 
	[SerializeField] Vector2[] arrays_3_1;
	[SerializeField] Vector2[] arrays_3_2;
	[SerializeField] Vector2[] arrays_3_3_a;
	[SerializeField] Vector2[] arrays_3_3_b;
	[SerializeField] Vector2[] arrays_3_3_c;
	[SerializeField] Vector2[] arrays_5_1;
	[SerializeField] Vector2[] arrays_5_2;
	[SerializeField] Vector2[] arrays_5_3;
	[SerializeField] Vector2[] arrays_8_1;
	[SerializeField] Vector2[] arrays_8_2_a;
	[SerializeField] Vector2[] arrays_8_2_b;
	[SerializeField] Vector2[] arrays_8_2_c;
	[SerializeField] Vector2[] arrays_8_2_d;
	[SerializeField] Vector2[] arrays_8_3_a;
	[SerializeField] Vector2[] arrays_8_3_b;
	[SerializeField] Vector2[] arrays_j;
	[SerializeField] Vector2[] arrays_5_4;
	[SerializeField] Vector2[] arrays_5_5;
	Vector2[][] shortArrays = new Vector2[8][];
	Vector2[][] longArrays = new Vector2[7][];
	Vector2[][] spArrays = new Vector2[2][];
	/// <summary>
	/// Replaced by arrays_j in FloorSetting, so this one-element array is not what getHoleArray
	/// returns after Awake.
	/// </summary>
	Vector2[] holeArrays = new Vector2[1];

	void Awake () {
		FloorSetting();
	}

	void OnEnable () {
		// Random.Range with int bounds excludes its maximum. So gameMode 0 picks only short
		// indices 0 to 4, the five 3_x patterns, and long indices 0 to 2; every other mode uses
		// all 8 short and all 7 long patterns.
		shortMax = SingletonMonoBehaviourFast<GameManager>.Instance.gameMode == 0 ? 5 : 8;
		longMax = SingletonMonoBehaviourFast<GameManager>.Instance.gameMode == 0 ? 3 : 7;
	}

	/// <summary>
	/// Table order matters because OnEnable selects a prefix of each table; that is why 8_2_c and
	/// 8_2_d come before 8_2_a and 8_2_b.
	/// </summary>
	void FloorSetting () {
		shortArrays[0] = arrays_3_1;
		shortArrays[1] = arrays_3_2;
		shortArrays[2] = arrays_3_3_a;
		shortArrays[3] = arrays_3_3_b;
		shortArrays[4] = arrays_3_3_c;
		shortArrays[5] = arrays_5_1;
		shortArrays[6] = arrays_5_2;
		shortArrays[7] = arrays_5_3;

		longArrays[0] = arrays_8_1;
		longArrays[1] = arrays_8_2_c;
		longArrays[2] = arrays_8_2_d;
		longArrays[3] = arrays_8_2_a;
		longArrays[4] = arrays_8_2_b;
		longArrays[5] = arrays_8_3_a;
		longArrays[6] = arrays_8_3_b;

		spArrays[0] = arrays_5_4;
		spArrays[1] = arrays_5_5;

		holeArrays = arrays_j;
	}

	public Vector2[] getShortArray () {
		return shortArrays[UnityEngine.Random.Range(0, shortMax)];
	}

	public Vector2[] getLongArray () {
		return longArrays[UnityEngine.Random.Range(0, longMax)];
	}

	/// <summary>
	/// Picks one of the two special patterns no matter which game mode is set.
	/// </summary>
	public Vector2[] getSpArray () {
		return spArrays[UnityEngine.Random.Range(0, 2)];
	}

	public Vector2[] getHoleArray () {
		return holeArrays;
	}

}
