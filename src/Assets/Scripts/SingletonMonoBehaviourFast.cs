/*
 * Instance returns the cached T, or searches the scene when none is cached or the cached one was
 * destroyed. Awake caches the first T that wakes.
 */
using UnityEngine;

/// シーンに一つだけの T (GameManager など)
public class SingletonMonoBehaviourFast<T> : MonoBehaviour where T : SingletonMonoBehaviourFast<T>
{
  private static T instance;

  public static T Instance
  {
    get
    {
      if (instance == null)
        instance = FindObjectOfType<T>();
      return instance;
    }
  }

  protected virtual void Awake()
  {
    if (instance == null)
      instance = (T)this;
  }
}
