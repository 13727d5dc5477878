// Stand-in for the Unity player's frame loop (the engine is not here): 60 frames a second of Start,
// physics, Update, coroutines, invokes, LateUpdate, end of frame and deferred destroys; Time; a reset for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
  public static class Engine
  {
    public const float FrameTime = 1f / 60f;
    public static readonly object Continue = new object();
    public static readonly List<string> errors = new List<string>();

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Component> components = new List<Component>();
    internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
    static readonly List<Routine> routines = new List<Routine>();
    static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
    static bool endOfFrame;

    internal class InvokeCall { internal MonoBehaviour owner; internal string method; internal float at, repeat; }
    class Routine { internal MonoBehaviour owner; internal IEnumerator it; internal string name; internal int frame; internal float until; internal bool endOfFrame, done; }

    public static IEnumerable<GameObject> roots
    {
      get { foreach (var go in objects.ToArray()) if (go && go.transform.parent is null) yield return go; }
    }

    public static void Error(string message)
    {
      errors.Add(message);
      Console.WriteLine("Error: " + message);
    }

    internal static object Invoke(Component target, MethodInfo m, object[] args)
    {
      try { return m.Invoke(target, args); }
      catch (TargetInvocationException e)
      {
        Exception x = e;
        while (x is TargetInvocationException && x.InnerException != null) x = x.InnerException;
        Error(x.GetType().Name + ": " + x.Message + "\n" + x.StackTrace);
      }
      return null;
    }

    public static void Run(float seconds)
    {
      for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--) Step();
    }

    public static void Step()
    {
      // Every Step advances a fixed 1/60 s scaled by timeScale, whereas Unity measures deltaTime
      // from the real frame time.
      Time.deltaTime = FrameTime * Time.timeScale;
      Time.time += Time.deltaTime;
      Time.frameCount++;
      foreach (var c in components.ToArray())
        if (c is MonoBehaviour mb && mb.live && !mb.started) { mb.started = true; mb.Call("Start"); }
      // Physics runs once per frame with that frame's deltaTime, unlike Unity, which steps it at
      // fixed intervals zero or more times a frame.
      Physics2D.Step(Time.deltaTime);
      Each("Update");
      foreach (var r in routines.ToArray())
        if (!r.done && !r.endOfFrame && r.frame < Time.frameCount && Time.time >= r.until) Resume(r);
      foreach (var i in invokes.ToArray())
      {
        if (!invokes.Contains(i) || Time.time < i.at) continue;
        if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
        if (i.owner) i.owner.Call(i.method);
      }
      Each("LateUpdate");
      endOfFrame = true;
      foreach (var r in routines.ToArray()) if (!r.done && r.endOfFrame) { r.endOfFrame = false; Resume(r); }
      endOfFrame = false;
      foreach (var d in destroys.ToArray())
        if (Time.time >= d.at) { destroys.Remove(d); DestroyNow(d.obj); }
    }

    static void Each(string message)
    {
      foreach (var c in components.ToArray())
        if (c is MonoBehaviour mb && mb.live && mb.started && !mb.destroyed && Component.Methods(mb.GetType(), message).Length > 0) mb.Call(message);
    }

    // sent to every active MonoBehaviour, as Unity does for OnApplicationPause / OnApplicationQuit
    public static void SendToAll(string message, object value = null)
    {
      foreach (var c in components.ToArray())
        if (c is MonoBehaviour mb && mb.live) mb.Call(message, value, value != null);
    }

    internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator it, string name)
    {
      if (!owner.gameObject.activeInHierarchy)
      {
        Error("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
        return null;
      }
      var r = new Routine { owner = owner, it = it, name = name };
      routines.Add(r);
      Resume(r);
      return new Coroutine();
    }

    static void Resume(Routine r)
    {
      while (true)
      {
        bool more;
        try { more = r.it.MoveNext(); }
        catch (Exception e) { Error(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); more = false; }
        if (!more || r.done) { r.done = true; routines.Remove(r); return; }
        object y = r.it.Current;
        if (y == Continue) continue;
        r.frame = Time.frameCount;
        r.until = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
        r.endOfFrame = y is WaitForEndOfFrame && !endOfFrame;
        if (y is WaitForEndOfFrame && endOfFrame) r.frame = Time.frameCount;
        return;
      }
    }

    internal static void StopRoutines(MonoBehaviour owner, string name, bool all)
    {
      foreach (var r in routines.ToArray())
        if (r.owner == (object)owner && (all || r.name == name)) { r.done = true; routines.Remove(r); }
    }

    internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
    {
      invokes.Add(new InvokeCall { owner = owner, method = method, at = Time.time + time, repeat = repeat });
    }

    internal static void Destroy(Object obj, float t)
    {
      if (obj) destroys.Add((obj, Time.time + t));
    }

    static void DestroyNow(Object obj)
    {
      if (!obj) return;
      if (obj is GameObject go)
      {
        go.SetActive(false);
        go.transform.parent?.children.Remove(go.transform);
        var list = new List<GameObject>();
        GameObject.Collect(go, list);
        foreach (var g in list)
        {
          foreach (var c in g.components) Remove(c);
          g.destroyed = true;
          objects.Remove(g);
        }
      }
      else if (obj is Component c)
      {
        if (c is Behaviour b && b.live) { b.live = false; b.Call("OnDisable"); }
        c.gameObject.components.Remove(c);
        Remove(c);
      }
      else obj.destroyed = true;
    }

    static void Remove(Component c)
    {
      // No OnDestroy is sent to destroyed components in this stub, unlike Unity, which calls it on
      // destroyed MonoBehaviours that had been active.
      c.destroyed = true;
      components.Remove(c);
      if (c is MonoBehaviour mb) { StopRoutines(mb, null, true); invokes.RemoveAll(i => i.owner == (object)mb); }
    }

    // a new start of the player: every object gone, time at zero, saved prefs read again from their file
    public static void Reset()
    {
      foreach (var c in components) c.destroyed = true;
      foreach (var go in objects) go.destroyed = true;
      objects.Clear(); components.Clear(); invokes.Clear(); routines.Clear(); destroys.Clear(); errors.Clear();
      Time.time = 0f; Time.timeScale = 1f; Time.frameCount = 0;
      Input.mousePosition = Vector3.zero; Input.pressed = false;
      PlayerPrefs.Reload();
      Physics2D.Reset();
      AppCCloud.PurchaseApi.counts.Clear();
      Kayac.Lobi.SDK.LobiRankingAPIBridge.scores.Clear();
      GoogleAnalytics.instance.hits.Clear();
      NendUnityPlugin.AD.NendAdInterstitial.Instance.shown = 0;
    }
  }

  public static class Time
  {
    /// <summary>
    /// deltaTime, time and frameCount are writable fields here, whereas Unity exposes them as
    /// read-only properties.
    /// </summary>
    public static float deltaTime = Engine.FrameTime;
    public static float timeScale = 1f;
    public static float time;
    public static int frameCount;
  }

  public class YieldInstruction { }
  public sealed class WaitForSeconds : YieldInstruction
  {
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
  }
  public sealed class WaitForEndOfFrame : YieldInstruction { }
}
