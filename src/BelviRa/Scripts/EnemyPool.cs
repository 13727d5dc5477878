/*
 * Keeps a capped pool of TapEnemy objects, reusing an inactive one before making a new one under
 * this transform. Per-type settings come from arrays indexed by type: centers, the three sprite
 * arrays and rate. Each needs an entry for every type passed in. The tagged overload tags the
 * object it will reuse, then leaves the type change and placement to the untagged overload.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class EnemyPool : MonoBehaviour {

	[SerializeField] private Vector2[] centers = new Vector2[]{
		new Vector2(0f, -10f),
		new Vector2(0f, -45f),
		new Vector2(0f, -30f)
	};

	public GameObject prefab;
	public int maxCount = 20;
	[SerializeField] private Sprite[] sp1;
	[SerializeField] private Sprite[] sp2;
	[SerializeField] private Sprite[] sp3;

	[SerializeField] private int[] rate = new int[]{
		5,3,2
	};

	private List<TapEnemy> pooledObjectList = new List<TapEnemy>();

	public int GetActiveCount(){
		return pooledObjectList.Count((c) => c.gameObject.activeSelf);
	}

	public void GetInstance(int type,float x,float yz) {
		// Destroyed objects compare equal to null in Unity, so they are dropped before any entry
		// is touched.
		pooledObjectList.RemoveAll(obj => obj == null);
		foreach(TapEnemy enemy in pooledObjectList){
			if(enemy.gameObject.activeSelf == false) {
				// Setup is redone only when the type differs, so a reused enemy of the same type
				// keeps its current sprites.
				if(enemy.type != type){
					enemy.ChangeType( type, centers[type],sp1[type],sp2[type],sp3[type],rate[type]);
				}
				GameObject go = enemy.gameObject;
				go.transform.positionXYZ( x, yz, yz);
				go.SetActive(true);
				return;
			}
		}
		
		// If every entry is active and maxCount is reached, nothing spawns and the call returns
		// silently.
		if(pooledObjectList.Count < maxCount) {
			GameObject go = Instantiate(prefab) as GameObject;
			TapEnemy teTemp = go.GetComponent<TapEnemy>();
			teTemp.ChangeType( type, centers[type],sp1[type],sp2[type],sp3[type],rate[type]);
			go.transform.parent = this.transform;
			go.transform.setScaleXY( 1f );
			go.transform.positionXYZ( x, yz, yz);
			go.SetActive(true);
			pooledObjectList.Add(teTemp);
		}
	}
	
	public void GetInstance(int type,string tag,float x,float yz) {
		pooledObjectList.RemoveAll(obj => obj == null);
		// Find and the loop in the untagged overload both take the first inactive entry in list
		// order, so the tag lands on the enemy that is then reused.
		TapEnemy unused = pooledObjectList.Find(obj => !obj.gameObject.activeSelf);
		if(unused != null){
			unused.tag = tag;
			GetInstance(type, x, yz);
			return;
		}
		if(pooledObjectList.Count < maxCount) {
			GameObject go = Instantiate(prefab) as GameObject;
			TapEnemy teTemp = go.GetComponent<TapEnemy>();
			teTemp.ChangeType( type, centers[type],sp1[type],sp2[type],sp3[type],rate[type]);
			go.transform.parent = this.transform;
			go.tag = tag;
			go.transform.setScaleXY( 1f );
			go.transform.positionXYZ( x, yz, yz);
			go.SetActive(true);
			pooledObjectList.Add(teTemp);
			return;
		}
	}
}
