// Stand-in for iTween (the tween library, not here): MoveTo along x/y/z or a path, ValueTo from/to,
// both linear over "time", run as a component in the frame loop; onstart/onupdate/oncomplete are sent
// to the target object, a new tween of the same kind on an object replaces the old one.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
  public enum EaseType { linear }

  string kind;
  Hashtable args;
  float elapsed, time, from, to;
  List<Vector3> path;
  bool begun, stopped;

  public static Hashtable Hash(params object[] args)
  {
    var table = new Hashtable();
    for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
    return table;
  }

  public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
  public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

  public static void Stop(GameObject target)
  {
    foreach (var t in target.GetComponents<iTween>()) t.End();
  }

  static void Launch(GameObject target, string kind, Hashtable args)
  {
    foreach (var t in target.GetComponents<iTween>()) if (t.kind == kind) t.End();
    var tween = target.AddComponent<iTween>();
    tween.kind = kind;
    tween.args = args;
    tween.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
    if (kind == "value")
    {
      tween.from = System.Convert.ToSingle(args["from"]);
      tween.to = System.Convert.ToSingle(args["to"]);
    }
  }

  void End()
  {
    stopped = true;
    Destroy(this);
  }

  void Send(string key, object value = null)
  {
    if (args.ContainsKey(key)) gameObject.SendMessage((string)args[key], value);
  }

  void Update()
  {
    if (stopped) return;
    if (!begun)
    {
      begun = true;
      if (kind == "move")
      {
        Vector3 start = transform.position, end = start;
        path = new List<Vector3> { start };
        if (args["path"] is Vector3[] points) path.AddRange(points);
        else
        {
          if (args.ContainsKey("x")) end.x = System.Convert.ToSingle(args["x"]);
          if (args.ContainsKey("y")) end.y = System.Convert.ToSingle(args["y"]);
          if (args.ContainsKey("z")) end.z = System.Convert.ToSingle(args["z"]);
          path.Add(end);
        }
      }
      Send("onstart");
      if (stopped) return;
    }
    elapsed += Time.deltaTime;
    // Progress is always linear and any "easetype", "delay" or "looptype" entry in args is ignored
    // in this stub, unlike iTween, which applies those keys and eases with easeOutExpo when no
    // ease type is given.
    float p = time <= 0 ? 1f : Mathf.Clamp01(elapsed / time);
    if (kind == "value") Send("onupdate", from + (to - from) * p);
    else
    {
      float at = p * (path.Count - 1);
      int i = Mathf.Min((int)at, path.Count - 2);
      transform.position = Vector3.Lerp(path[i], path[i + 1], at - i);
    }
    if (p >= 1f && !stopped)
    {
      End();
      Send("oncomplete");
    }
  }
}
