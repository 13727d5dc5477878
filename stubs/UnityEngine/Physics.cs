// Stand-in for Unity's physics (not here), kept plain: bodies fall with gravity and land on solid box
// colliders that have no body; overlaps of a body's colliders send OnTriggerEnter2D / OnTriggerEnter /
// OnCollisionEnter2D to both sides once on entering. Positions are in the scene's own units (pixels).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  /// <summary>
  /// Moves each active non-kinematic Rigidbody2D once per Step by gravity and velocity, then lifts
  /// it onto the top of any solid BoxCollider2D without a body that it reached while not rising;
  /// there is no sideways or upward collision, no rotation and no bounce. Contacts of a step are
  /// kept in touching, so the Enter messages fire only on the first step of an overlap.
  /// </summary>
  public enum ForceMode2D { Force, Impulse }

  public class Rigidbody2D : Component
  {
    public Vector2 velocity;
    public float gravityScale = 1f;
    public float mass = 1f;
    public bool isKinematic;
    public bool fixedAngle;

    public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
    {
      velocity += mode == ForceMode2D.Impulse ? force / mass : force * (Time.deltaTime / mass);
    }
    /// <summary>
    /// The position is ignored, so no torque arises, unlike Unity, which also turns the body.
    /// </summary>
    public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force) { AddForce(force, mode); }
  }

  public class Collision2D
  {
    public readonly Collider2D collider;
    public GameObject gameObject { get { return collider.gameObject; } }
    internal Collision2D(Collider2D other) { collider = other; }
  }

  // what both 2D and 3D colliders share here: an axis-aligned box or a circle in x/y
  public interface IShape { Vector2 Center { get; } Vector2 Half { get; } float Radius { get; } }

  public abstract class Collider2D : Behaviour, IShape
  {
    public Vector2 offset;
    public bool isTrigger;
    public Rigidbody2D attachedRigidbody { get { return Physics2D.Body(transform); } }
    public Vector2 Center
    {
      get { Vector3 s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); }
    }
    public virtual Vector2 Half { get { return Vector2.zero; } }
    public virtual float Radius { get { return 0f; } }
  }

  public class BoxCollider2D : Collider2D
  {
    public Vector2 size = new Vector2(1f, 1f);
    public override Vector2 Half
    {
      get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
    }
  }

  public class CircleCollider2D : Collider2D
  {
    public float radius = 0.5f;
    public override float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
  }

  public class Collider : Behaviour, IShape
  {
    public bool isTrigger;
    public virtual Vector2 Center { get { return transform.position; } }
    public virtual Vector2 Half { get { return Vector2.zero; } }
    public float Radius { get { return 0f; } }
  }

  public class BoxCollider : Collider
  {
    public Vector3 center;
    public Vector3 size = Vector3.one;
    public override Vector2 Center { get { return (Vector2)(transform.position + center); } }
    /// <summary>
    /// Box size and center are not scaled by the transform, unlike Unity's BoxCollider.
    /// </summary>
    public override Vector2 Half { get { return new Vector2(size.x / 2, size.y / 2); } }
  }

  public static class Physics2D
  {
    public static Vector2 gravity = new Vector2(0f, -9.81f);
    static HashSet<(object, object)> touching = new HashSet<(object, object)>();

    internal static void Reset() { touching.Clear(); }

    internal static Rigidbody2D Body(Transform t)
    {
      for (; t; t = t.parent) { var b = t.GetComponent<Rigidbody2D>(); if (b) return b; }
      return null;
    }

    public static bool Overlap(IShape a, IShape b)
    {
      if (a.Radius > 0 && b.Radius > 0) return (a.Center - b.Center).magnitude < a.Radius + b.Radius;
      if (a.Radius > 0 || b.Radius > 0)
      {
        IShape c = a.Radius > 0 ? a : b, box = a.Radius > 0 ? b : a;
        Vector2 d = c.Center - box.Center, h = box.Half;
        var near = new Vector2(Math.Clamp(d.x, -h.x, h.x), Math.Clamp(d.y, -h.y, h.y));
        return (d - near).magnitude < c.Radius;
      }
      Vector2 e = a.Center - b.Center, s = a.Half + b.Half;
      return Math.Abs(e.x) < s.x && Math.Abs(e.y) < s.y;
    }

    class Point : IShape
    {
      public Vector2 Center { get; set; }
      public Vector2 Half { get { return Vector2.zero; } }
      public float Radius { get; set; }
    }

    public static Collider2D OverlapCircle(Vector2 point, float radius)
    {
      var p = new Point { Center = point, Radius = radius };
      foreach (var c in Live<Collider2D>()) if (Overlap(p, c)) return c;
      return null;
    }

    static List<T> Live<T>() where T : Behaviour
    {
      var list = new List<T>();
      foreach (var c in Engine.components) if (c is T t && t.live) list.Add(t);
      return list;
    }

    internal static void Step(float dt)
    {
      var now = new HashSet<(object, object)>();
      var colliders = Live<Collider2D>();
      var bodies = new Dictionary<Component, Rigidbody2D>();
      Rigidbody2D BodyOf(Component c) { return bodies.TryGetValue(c, out var b) ? b : bodies[c] = Body(c.transform); }
      var solids = colliders.FindAll(c => c is BoxCollider2D && !c.isTrigger && !BodyOf(c));
      foreach (var c in Engine.components.ToArray())
      {
        if (!(c is Rigidbody2D body) || !body || !body.gameObject.activeInHierarchy || body.isKinematic) continue;
        var own = colliders.FindAll(k => !k.isTrigger && BodyOf(k) == body);
        var bottoms = own.ConvertAll(k => k.Center.y - Math.Max(k.Half.y, k.Radius));
        body.velocity += gravity * (body.gravityScale * dt);
        body.transform.position += (Vector3)(body.velocity * dt);
        for (int i = 0; i < own.Count; i++)
          foreach (var s in solids)
          {
            var k = own[i];
            float top = s.Center.y + s.Half.y, bottom = k.Center.y - Math.Max(k.Half.y, k.Radius);
            float half = Math.Max(k.Half.x, k.Radius);
            if (Math.Abs(k.Center.x - s.Center.x) >= half + s.Half.x || bottom >= top || bottoms[i] < top - 0.01f || body.velocity.y > 0) continue;
            body.transform.position += new Vector3(0f, top - bottom, 0f);
            body.velocity = new Vector2(body.velocity.x, 0f);
            now.Add(Key(k, s));
          }
      }
      foreach (var pair in now)
        if (!touching.Contains(pair))
        {
          Send((Collider2D)pair.Item1, "OnCollisionEnter2D", new Collision2D((Collider2D)pair.Item2));
          Send((Collider2D)pair.Item2, "OnCollisionEnter2D", new Collision2D((Collider2D)pair.Item1));
        }
      Triggers(colliders, BodyOf, c => c.isTrigger, "OnTriggerEnter2D", now);
      // 3D colliders count as moving through a Rigidbody2D on their object or a parent, unlike
      // Unity, which needs a 3D Rigidbody.
      Triggers(Live<Collider>(), BodyOf, c => c.isTrigger, "OnTriggerEnter", now);
      touching = now;
    }

    static (object, object) Key(object a, object b)
    {
      return a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
    }

    static void Triggers<T>(List<T> colliders, Func<T, Rigidbody2D> body, Func<T, bool> trigger, string message, HashSet<(object, object)> now) where T : Component, IShape
    {
      foreach (var a in colliders)
      {
        var ab = body(a);
        if (!ab) continue;
        foreach (var b in colliders)
        {
          if (b == a || !(trigger(a) || trigger(b)) || body(b) == ab || !Overlap(a, b)) continue;
          var key = Key(a, b);
          if (!now.Add(key) || touching.Contains(key)) continue;
          Send(a, message, b);
          Send(b, message, a);
        }
      }
    }

    static void Send(Component c, string message, object other)
    {
      if (!c || !c.gameObject.activeInHierarchy) return;
      foreach (var mb in c.gameObject.GetComponents<MonoBehaviour>()) mb.Call(message, other, true);
      var body = Body(c.transform);
      if (body && body.gameObject != c.gameObject && body.gameObject.activeInHierarchy)
        foreach (var mb in body.gameObject.GetComponents<MonoBehaviour>()) mb.Call(message, other, true);
    }
  }
}
