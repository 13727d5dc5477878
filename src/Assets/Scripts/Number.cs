/*
 * Shows an integer on the attached UILabel, either at once or by iTween counting from the shown
 * value to the new one over 0.5 s with Show as its update callback. number keeps the last value
 * shown, so the next count starts from it.
 */
using UnityEngine;

/// 数字の表示
[RequireComponent(typeof(UILabel))]
public class Number : MonoBehaviour
{
  private int number;

  /// すぐに表示
  public void setNumber(int value)
  {
    Show(value);
  }

  /// 表示中の数からカウントして表示
  public void setCount(int value)
  {
    iTween.ValueTo(gameObject, iTween.Hash("from", number,
                                           "to", value,
                                           "time", 0.5f,
                                           "easetype", iTween.EaseType.linear,
                                           "onupdate", "Show"));
  }

  private void Show(int value)
  {
    number = value;
    GetComponent<UILabel>().text = value.ToString();
  }
}
