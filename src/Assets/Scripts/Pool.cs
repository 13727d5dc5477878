/*
 * Keeps one pool per prefab in a static map, and makes a new pool object the first time a prefab
 * is asked for or after its pool was destroyed. GetInstance reuses any inactive copy, so a copy
 * becomes free again once it is deactivated. It makes new copies only up to maxCount and returns
 * null past that.
 */
using UnityEngine;
using System.Collections.Generic;

/// プレハブごとのオブジェクトプール
public class Pool : MonoBehaviour
{
  public int maxCount = 100;
  public int prepareCount = 0;

  private GameObject prefab;
  private List<GameObject> objects = new List<GameObject>();

  private static Dictionary<GameObject, Pool> pools = new Dictionary<GameObject, Pool>();

  public static Pool GetObjectPool(GameObject prefab)
  {
    Pool pool;
    if (!pools.TryGetValue(prefab, out pool) || pool == null)
    {
      pool = new GameObject("Pool(" + prefab.name + ")").AddComponent<Pool>();
      pool.prefab = prefab;
      pools[prefab] = pool;
    }
    return pool;
  }

  /// 設定された数だけ非アクティブで用意しておく
  private void Start()
  {
    // Prepares min(prepareCount, maxCount) copies; for example, prepareCount 150 with maxCount 100
    // prepares 100. Pools made by GetObjectPool start with prepareCount 0, so they prepare none.
    while (objects.Count < Mathf.Min(prepareCount, maxCount))
      Create(transform);
  }

  private GameObject Create(Transform parent)
  {
    GameObject obj = Instantiate(prefab) as GameObject;
    obj.SetActive(false);
    obj.transform.parent = parent;
    objects.Add(obj);
    return obj;
  }

  /// 使われていないものを再利用、なければ maxCount まで作る
  public GameObject GetInstance(Transform parent)
  {
    // Drops copies that were destroyed elsewhere, so they no longer count toward maxCount and Find
    // never returns a dead object.
    objects.RemoveAll(obj => obj == null);
    GameObject found = objects.Find(obj => !obj.activeSelf);
    if (found == null)
    {
      if (objects.Count >= maxCount)
        return null;
      found = Create(parent);
    }
    // A reused copy moves under the caller's parent before it is activated.
    found.transform.parent = parent;
    found.SetActive(true);
    return found;
  }

  public int GetActiveCount()
  {
    return objects.FindAll(obj => obj != null && obj.activeSelf).Count;
  }
}
