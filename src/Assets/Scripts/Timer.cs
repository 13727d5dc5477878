/*
 * Writes the seconds as minutes and two-digit seconds, so 125 shows "2:05".
 */
using UnityEngine;

/// 残り時間の表示 (m:ss)
[RequireComponent(typeof(UILabel))]
public class Timer : MonoBehaviour
{
  public void setTime(int seconds)
  {
    GetComponent<UILabel>().text = string.Format("{0}:{1:d2}", seconds / 60, seconds % 60);
  }
}
