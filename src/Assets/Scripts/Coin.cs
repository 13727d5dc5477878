/*
 * Runs one coin's lifetime. Each enable restores full opacity and the collider, then starts an
 * eight-second wait and a fade-out that deactivates the coin. GetCoin cancels the fade and tweens
 * the coin along a two-point path, and disabling resets the animation, tween and scale.
 */
using UnityEngine;
using System.Collections;

public class Coin : MonoBehaviour 
{
  [SerializeField]
  private Vector3[] movePath;   
  [SerializeField]
  private Transform myTrans;
  [SerializeField]
  private UISprite mySp;      
  [SerializeField]
  private Animation anime;

  private void SetTargetPosition(Vector3 vec)
  {
    movePath[1] = vec;
    gameObject.SetActive(false);
  }

  private void OnEnable()
  {
    mySp.alpha = 1f;
    GetComponent<Collider2D>().enabled = true;
    StartCoroutine("FadeOut");
  }

  private void OnDisable()
  {
    anime.Stop();
    iTween.Stop(gameObject);
    myTrans.setScaleXY(1f);
  }

  private void GetCoin()
  {
    StopCoroutine("FadeOut");
    GetComponent<Collider2D>().enabled = false;
    // The bend point is 0.75 times the sum of the position and the target, so position (0,0,0) and
    // target (2,4,0) give (1.5,3,0).
    movePath[0] = (myTrans.position + movePath[1]) * 0.75f;
    anime.Play("coinMoveEffect");
    iTween.MoveTo(gameObject, iTween.Hash("path", movePath, "time", 0.5f, "easetype", iTween.EaseType.linear));
  }

  private IEnumerator FadeOut()
  {   
    yield return new WaitForSeconds(8f);

    while (mySp.alpha > 0f)
    {
      mySp.alpha -= 0.1f;
      yield return new WaitForSeconds(0.1f);
    }

    gameObject.SetActive(false);
  }
}
