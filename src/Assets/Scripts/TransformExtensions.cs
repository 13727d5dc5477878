/*
 * Extension methods that set or shift single coordinates, or the scale, of a Transform while
 * keeping the other components, mostly in local space.
 */
using UnityEngine;

/// Transform の指定した軸だけを変更する
public static class TransformExtensions
{
  public static void setScaleXY(this Transform t, float scale)
  {
    // Uniform X and Y scale; z is kept.
    t.localScale = new Vector3(scale, scale, t.localScale.z);
  }

  public static void positionXY(this Transform t, Vector3 position)
  {
    // Copies only x and y of a world position and keeps this object's own z.
    t.position = new Vector3(position.x, position.y, t.position.z);
  }

  public static void positionXYZ(this Transform t, float x, float y, float z)
  {
    t.position = new Vector3(x, y, z);
  }

  public static void localPositionX(this Transform t, float x)
  {
    t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z);
  }

  public static void localPositionY(this Transform t, float y)
  {
    t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z);
  }

  public static void localPositionXY(this Transform t, float x, float y)
  {
    t.localPosition = new Vector3(x, y, t.localPosition.z);
  }

  public static void addLocalPositionY(this Transform t, float y)
  {
    // Shifts the local Y by a relative amount.
    t.localPositionY(t.localPosition.y + y);
  }

  public static void addPositionX(this Transform t, float x)
  {
    t.position = new Vector3(t.position.x + x, t.position.y, t.position.z);
  }

  /// ローカルY座標を指定値へなめらかに近づける
  public static void localLerpMoveY(this Transform t, float y)
  {
    // Each frame this covers deltaTime×10 of the remaining gap, about a sixth at 60 fps, so the
    // value approaches y without landing on it exactly. Lerp clamps the factor at 1, so a long
    // frame snaps straight to y.
    t.localPositionY(Mathf.Lerp(t.localPosition.y, y, Time.deltaTime * 10f));
  }

  /// 右向き(true) / 左向き(false)
  public static void turnRotateY(this Transform t, bool right)
  {
    // true turns the object 180° about Y to mirror it; false resets its rotation entirely.
    t.localRotation = Quaternion.Euler(0f, right ? 180f : 0f, 0f);
  }
}
