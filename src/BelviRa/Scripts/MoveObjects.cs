/*
 * Floors lie end to end along local x from 0, each one 100 units per size step, and pooled items
 * and enemies are placed on them from pattern arrays. nextX is where the next floor begins, and
 * first is the index of the floor that is recycled next. Respawn moves that floor to nextX,
 * sometimes leaving a hole before it. Fever swaps item patterns and stops enemies and holes.
 */
using UnityEngine;

//鈴集め大会のコース : 床を並べて左へ流し、EndLine を過ぎた床を先頭へ出し直す
public class MoveObjects : BgMove {

	[SerializeField] private FloorEdit[] floors;
	[SerializeField] private ItemArray itemArray;
	[SerializeField] private EnemyArray enemyArray;
	[SerializeField] private GameObject[] items;
	[SerializeField] private GameObject[] enemies;
	[SerializeField] private GameObject effect;
	[SerializeField] private Transform objects;
	[SerializeField] private Transform feverLine;
	[SerializeField] private Transform goal;
	[SerializeField] private float[] goalX;
	[SerializeField] private float floorY;
	[SerializeField] private float space;
	[SerializeField] private float feverLength;

	private int first;
	private float nextX;
	private bool fever;

	public void GameStart () {
		foreach(Transform child in transform){
			child.gameObject.SetActive(true);
		}
		foreach(Transform child in objects){
			child.gameObject.SetActive(false);
		}
		feverLine.gameObject.SetActive(false);
		// The goal's x is picked by the game mode, which is used as an index into goalX.
		goal.localPositionX(goalX[SingletonMonoBehaviourFast<GameManager>.Instance.gameMode]);

		fever = false;
		LayFloors(true);
	}

	//プレイ画面が開いたときプレイヤーが床の上に立つよう、床をコースの初めの並びに戻しておく
	private void Awake () {
		LayFloors(false);
	}

	private void OnDisable () {
		LayFloors(false);
	}

	private void LayFloors (bool withObjects) {
		first = 0;
		nextX = 0f;
		for(int i = 0; i < floors.Length; i++){
			// Every floor starts at size 8. The first floor never gets objects, so the player
			// lands on a clear floor.
			Lay(floors[i], 8, withObjects && i > 0);
		}
	}

	//先頭の床を最後尾の先へ(穴をあけて)
	public void Respawn () {
		FloorEdit floor = floors[first];
		// Floors are recycled in array order, which matches the order LayFloors laid them.
		first = (first + 1) % floors.Length;

		// A hole needs no fever, must end before the goal and passes a coin flip. For example,
		// nextX 3000 with space 200 and the goal at 5000 allows one.
		if(!fever && nextX + space < goal.localPosition.x && Random.Range(0, 2) == 0){
			Put(itemArray.getHoleArray(), nextX);
			nextX += space;
		}
		// Either a short floor (5) or a long one (8), with equal odds.
		Lay(floor, Random.Range(0, 2) == 0 ? 5 : 8, true);
	}

	private void Lay (FloorEdit floor, int size, bool withObjects) {
		floor.ReSet(size, nextX, floorY);
		if(withObjects){
			if(fever){
				Put(itemArray.getSpArray(), nextX);
			}else{
				// Short floors get the short item pattern and the middle enemy pattern, and long
				// floors get the long patterns.
				Put(size == 8 ? itemArray.getLongArray() : itemArray.getShortArray(), nextX);
				foreach(float x in size == 8 ? enemyArray.getLongArray() : enemyArray.getMiddleArray()){
					GameObject enemy = Pool.GetObjectPool(enemies[Random.Range(0, enemies.Length)]).GetInstance(objects);
					enemy.transform.localPositionXY(nextX + x, floorY);
				}
			}
		}
		// A size 8 floor moves nextX by 800.
		nextX += size * 100f;
	}

	private void Put (Vector2[] array, float x) {
		foreach(Vector2 pos in array){
			// In fever every item uses the first prefab.
			GameObject prefab = fever ? items[0] : items[Random.Range(0, items.Length)];
			Pool.GetObjectPool(prefab).GetInstance(objects).transform.localPositionXY(x + pos.x, floorY + pos.y);
		}
	}

	//敵を踏んだエフェクト
	public void CreateEffect (Vector2 position) {
		GameObject obj = Instantiate(effect) as GameObject;
		obj.transform.parent = objects;
		obj.transform.positionXY(position);
		obj.SetActive(true);

		// The effect is not pooled; it is destroyed after 0.4 s.
		Destroy(obj, 0.4f);
	}

	//フィーバー : 先にフィーバーの終わりの線を置く
	public void FeverModeStart () {
		fever = true;
		// The line sits feverLength past the end of the floors laid so far.
		feverLine.localPositionX(nextX + feverLength);
		feverLine.gameObject.SetActive(true);
	}

	public void FeverModeEnd () {
		fever = false;
	}
}
