/*
 * Supplies float arrays set in the inspector, grouped as short, middle and long. Start fills the
 * groups, so each getter returns null if called before Start runs.
 */
using UnityEngine;

public class EnemyArray : MonoBehaviour {

	[SerializeField] private float spriteWidth;
	[SerializeField] private float spriteHeight;
	
	[SerializeField][Range(1, 10)] int check;
	[SerializeField][Range(1, 10)] int tempCheck;
	[SerializeField][Range(1, 10)] int selectEnemy;
	
	[SerializeField] private int countX;
	
	[SerializeField] private float spaceX;
	[SerializeField] private GameObject objParent;
	
	[SerializeField] private UISprite[] enemySps;
	
	[SerializeField] float[] arrays_1;
	[SerializeField] float[] arrays_2_180;
	[SerializeField] float[] arrays_3_140;
	[SerializeField] float[] arrays_4_160;
	
	/// <summary>
	/// Jagged holders sized to match what Start assigns; the middle group has two options.
	/// </summary>
	private float[][] shortArrays = new float[1][];
	private float[][] middleArrays = new float[2][];
	private float[][] longArrays = new float[1][];
	
	void Start(){
		shortArrays[0] = arrays_1;
		middleArrays[0] = arrays_2_180;
		middleArrays[1] = arrays_3_140;
		longArrays[0] = arrays_4_160;
	}
	
	public float[] getShortArray(){
		return shortArrays[0];
	}
	
	public float[] getMiddleArray(){
		// Random.Range with int bounds excludes the upper bound, so this picks index 0 or 1 at
		// random.
		return middleArrays[UnityEngine.Random.Range(0, middleArrays.GetLength(0))];
	}
	
	public float[] getLongArray(){
		return longArrays[0];
	}
}
