/*
 * Sets decoration sprites from the type GameManager reports for each decoration number, and shows
 * or hides decoration children. Child index i is decoration number i + 1; numbers 3 and 9 also
 * drive the extra b3, b9, c9 and d9 sprites. Start applies all sprites and then hides decorations
 * whose type is 0.
 */
using UnityEngine;

public class Decorations : MonoBehaviour
{
  [SerializeField]
  private UISprite b3;
  [SerializeField]
  private UISprite b9;
  [SerializeField]
  private UISprite c9;
  [SerializeField]
  private UISprite d9;
  [SerializeField]
  private GameObject def5;
  [SerializeField]
  private GameObject def6;
  [SerializeField]
  private GameObject def10;

  private void Start()
  {
    ChangeDecorations();
    ChangeDecoNotActive();
  }

  private void ChangeDecorations()
  {    
    int num = 1;
    foreach (Transform trans in transform)
    {
      int type = GameManager.Instance.getUseDeco(num);
      switch (num)
      {
        case 3:
          b3.spriteName = "decoration03b_" + type;
          break;
        case 9:
          b9.spriteName = "decoration09b_" + type;
          c9.spriteName = "decoration09c_" + type;
          d9.spriteName = "decoration09d_" + type;
          break;
      }
      // For number 3 and type 2 this yields decoration03_2, and the child's first sprite is then
      // resized to its pixel size.
      trans.GetComponent<UIButton>().normalSprite = string.Format("decoration{0:d2}_{1:d}", num, type);
      trans.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
      num++;
    }
  }

  public void ChangeDecoActive()
  {
    int num = 0;

    // Entry k of getUseDecos is decoration number k, so it maps to child k - 1, and each entry of
    // 0 marks a decoration to show.
    foreach (int a in GameManager.Instance.getUseDecos())
    {
      if (a == 0)
      {
        transform.GetChild(num - 1).gameObject.SetActive(true);
      }
      num++;
    }
  }

  public void ChangeDecoNotActive()
  {
    int num = 0;

    // Uses the same mapping as ChangeDecoActive, but hides the decorations whose entry is 0.
    foreach (int a in GameManager.Instance.getUseDecos())
    {
      if (a == 0)
      {
        transform.GetChild(num - 1).gameObject.SetActive(false);
      }
      num++;
    }
  }

  /// <summary>
  /// Refreshes one decoration. The parameter is used as a decoration number, not a sprite type, and
  /// it selects child type - 1.
  /// </summary>
  public void ChangeDecoration(int type)
  {
    int a = GameManager.Instance.getUseDeco(type);
    switch (type)
    {
      case 3:
        b3.spriteName = "decoration03b_" + a;
        break;
      case 9:
        b9.spriteName = "decoration09b_" + a;
        c9.spriteName = "decoration09c_" + a;
        d9.spriteName = "decoration09d_" + a;
        break;
    }
    UIButton btn = transform.GetChild(type - 1).GetComponent<UIButton>();
    btn.normalSprite = string.Format("decoration{0:d2}_{1:d}", type, a);
    btn.transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
  }
}
