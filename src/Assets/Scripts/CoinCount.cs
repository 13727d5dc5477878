/*
 * When a collider tagged Coin enters the trigger, this emits five particles, adds one coin through
 * GameManager and deactivates that coin's parent object.
 */
using UnityEngine;

public class CoinCount : MonoBehaviour 
{
  public ParticleSystem particle;

  private void Start()
  {
    particle.GetComponent<Renderer>().sortingLayerName = "Particle";
  }

  private void OnTriggerEnter(Collider col)
  {    
    if (col.tag != "Coin")
      return;

    particle.Emit(5);
    GameManager.Instance.addMyEnemyCoin(1);
    col.transform.parent.gameObject.SetActive(false);
  }

  private void ShowParticle()
  {
    particle.Emit(5);
  }
}
