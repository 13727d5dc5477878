// Stand-in for UnityEngine's object model (the Unity engine is not here): Object, GameObject, Component,
// Behaviour, MonoBehaviour and Transform, with Unity's lifecycle (Awake, OnEnable, Start, OnDisable),
// SendMessage by reflection, Instantiate as a deep clone and Destroy deferred to the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
  /// <summary>
  /// Models Unity's object graph in memory: a GameObject registers itself with Engine and owns a
  /// list of components, its Transform first, and parent links between Transforms form the
  /// hierarchy. Activity flows downward: SetActive, SetParent and AddComponent call Sync, which
  /// walks the subtree and lets each Behaviour run Awake once, then OnEnable or OnDisable as its
  /// state changes. Messages and lifecycle calls find their methods by reflection through a
  /// per-type cache. Instantiate of a GameObject goes through Cloner, which builds fresh objects
  /// and then copies serialized fields, pointing references into the copied tree at the copy.
  /// </summary>
  public class Object
  {
    [SerializeField] string m_Name = "";
    internal bool destroyed;

    public virtual string name { get { return m_Name; } set { m_Name = value; } }

    public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
    public static bool operator ==(Object a, Object b)
    {
      bool aLive = a, bLive = b;
      return aLive && bLive ? ReferenceEquals(a, b) : aLive == bLive;
    }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public override bool Equals(object o) { return o is Object u ? this == u : (o is null && !this); }
    public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
    /// <summary>
    /// Gives only the name, while Unity's ToString appends the type in parentheses, such as "Cube
    /// (UnityEngine.GameObject)".
    /// </summary>
    public override string ToString() { return name; }

    public static Object Instantiate(Object original)
    {
      if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
      // Any other object, a Component included, gets a shallow copy that still points at the
      // original GameObject and joins no list, unlike Unity, which clones a component's whole
      // GameObject and returns the matching component on the copy.
      return original is GameObject g ? Cloner.Clone(g) : (Object)original.MemberwiseClone();
    }

    public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }

    public static T FindObjectOfType<T>() where T : Object
    {
      foreach (var c in Engine.components.ToArray())
        if (c is T t && c && c.gameObject.activeInHierarchy) return t;
      return null;
    }
  }

  public sealed class GameObject : Object
  {
    public string tag = "Untagged";
    [SerializeField] bool m_Active = true;
    internal readonly List<Component> components = new List<Component>();
    public Transform transform { get; private set; }

    public GameObject(string name = "GameObject")
    {
      this.name = name;
      Engine.objects.Add(this);
      transform = (Transform)Attach(new Transform());
    }

    public bool activeSelf { get { return m_Active; } }
    public bool activeInHierarchy { get { return m_Active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

    public void SetActive(bool value)
    {
      if (m_Active == value || destroyed) return;
      m_Active = value;
      Sync();
    }

    // brings every component below this object in line with its active state: Awake once, OnEnable, OnDisable
    internal void Sync()
    {
      var list = new List<GameObject>();
      Collect(this, list);
      foreach (var go in list)
        foreach (var c in go.components.ToArray())
          if (c is Behaviour b) b.Sync();
    }

    internal static void Collect(GameObject go, List<GameObject> list)
    {
      list.Add(go);
      foreach (var t in go.transform.children) Collect(t.gameObject, list);
    }

    internal Component Attach(Component c)
    {
      c.gameObject = this;
      components.Add(c);
      Engine.components.Add(c);
      return c;
    }

    public Component AddComponent(Type type)
    {
      foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
        if (GetComponent(r.type) is null) AddComponent(r.type);
      var c = Attach((Component)Activator.CreateInstance(type, true));
      if (c is Behaviour b) b.Sync();
      return c;
    }
    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

    public Component GetComponent(Type type)
    {
      foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
      return null;
    }
    public T GetComponent<T>() where T : class
    {
      foreach (var c in components) if (c is T t && !c.destroyed) return t;
      return null;
    }
    public T[] GetComponents<T>() where T : class
    {
      var list = new List<T>();
      foreach (var c in components) if (c is T t && !c.destroyed) list.Add(t);
      return list.ToArray();
    }

    // Unity's SendMessage: every MonoBehaviour on an active object that has the method, private ones too
    public void SendMessage(string methodName, object value = null)
    {
      if (!activeInHierarchy) return;
      bool received = false;
      foreach (var c in components.ToArray())
        if (c is MonoBehaviour mb && !mb.destroyed && mb.Call(methodName, value, true)) received = true;
      if (!received) Engine.Error("SendMessage " + methodName + " has no receiver! (" + name + ")");
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
    public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

    static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

    internal static MethodInfo[] Methods(Type type, string name)
    {
      if (methods.TryGetValue((type, name), out var found)) return found;
      var list = new List<MethodInfo>();
      for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
        foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
          if (m.Name == name && m.GetParameters().Length <= 1) list.Add(m);
      return methods[(type, name)] = list.ToArray();
    }

    // calls the most derived method of that name: with the value when it takes one, else without
    internal bool Call(string name, object value = null, bool withValue = false)
    {
      foreach (var m in Methods(GetType(), name))
      {
        var ps = m.GetParameters();
        if (ps.Length == 1 && !withValue) continue;
        object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
        Engine.Invoke(this, m, args);
        return true;
      }
      return false;
    }

    internal static object Convert(object value, Type type)
    {
      if (value is null || type.IsInstanceOfType(value)) return value;
      return value is IConvertible && type.IsPrimitive ? System.Convert.ChangeType(value, type) : value;
    }
  }

  public class Behaviour : Component
  {
    [SerializeField] bool m_Enabled = true;
    internal bool awoken, live;

    public bool enabled
    {
      get { return m_Enabled; }
      set { if (m_Enabled != value) { m_Enabled = value; Sync(); } }
    }

    internal void Sync()
    {
      if (destroyed) return;
      bool active = gameObject.activeInHierarchy;
      if (active && !awoken) { awoken = true; Call("Awake"); }
      bool want = gameObject.activeInHierarchy && m_Enabled && !destroyed;
      if (want && !live) { live = true; Call("OnEnable"); }
      else if (!want && live) { live = false; Call("OnDisable"); }
      if (this is MonoBehaviour mb && !gameObject.activeInHierarchy) Engine.StopRoutines(mb, null, true);
    }
  }

  public class Coroutine { }

  public class MonoBehaviour : Behaviour
  {
    internal bool started;

    public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
    public Coroutine StartCoroutine(string methodName, object value = null)
    {
      foreach (var m in Methods(GetType(), methodName))
      {
        var ps = m.GetParameters();
        var it = (IEnumerator)Engine.Invoke(this, m, ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) });
        return it == null ? null : Engine.StartRoutine(this, it, methodName);
      }
      Engine.Error("Coroutine '" + methodName + "' couldn't be started!");
      return null;
    }
    public void StopCoroutine(string methodName) { Engine.StopRoutines(this, methodName, false); }

    public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
    public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
    public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == (object)this); }
    public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
    public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == (object)this && i.method == methodName); }
  }

  public class Transform : Component, IEnumerable
  {
    Transform mParent;
    internal readonly List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;
    public Quaternion localRotation = Quaternion.identity;

    public Transform parent { get { return mParent; } set { SetParent(value, true); } }

    public void SetParent(Transform value, bool worldPositionStays = true)
    {
      Vector3 pos = position, scale = lossyScale;
      mParent?.children.Remove(this);
      mParent = value;
      value?.children.Add(this);
      if (worldPositionStays) { position = pos; localScale = Div(scale, value ? value.lossyScale : Vector3.one); }
      gameObject.Sync();
    }

    static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    static Vector3 Div(Vector3 a, Vector3 b)
    {
      return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
    }

    public Vector3 lossyScale { get { return mParent is null ? localScale : Mul(mParent.lossyScale, localScale); } }
    public Vector3 position
    {
      // Parent rotation is left out of world position here, unlike Unity, which turns the local
      // offset by the parent's rotation; with a parent at (10,0,0) scaled (2,2,2), a local (1,0,0)
      // gives (12,0,0) whatever the rotation.
      get { return mParent is null ? localPosition : mParent.position + Mul(mParent.lossyScale, localPosition); }
      set { localPosition = mParent is null ? value : Div(value - mParent.position, mParent.lossyScale); }
    }
    /// <summary>
    /// World rotation here is just the local one, unlike Unity, which composes the parents'
    /// rotations.
    /// </summary>
    public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

    public void Translate(Vector3 translation) { position += translation; }

    public int childCount { get { return children.Count; } }
    public Transform GetChild(int index) { return children[index]; }
    public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

    public Transform Find(string path)
    {
      Transform t = this;
      foreach (var part in path.Split('/'))
      {
        t = t.children.Find(c => c.name == part);
        if (t is null) return null;
      }
      return t;
    }
    public Transform FindChild(string path) { return Find(path); }
  }

  // Instantiate: copies a hierarchy with its components and serialized fields; references into the
  // copied hierarchy are pointed at the copy, arrays are copied
  static class Cloner
  {
    internal static GameObject Clone(GameObject src)
    {
      var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
      var root = Copy(src, null, map);
      root.name = src.name + "(Clone)";
      root.transform.localPosition = src.transform.position;
      root.transform.localScale = src.transform.lossyScale;
      foreach (var pair in map)
        if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
      root.Sync();
      return root;
    }

    static GameObject Copy(GameObject s, Transform parent, Dictionary<object, object> map)
    {
      var d = new GameObject(s.name) { tag = s.tag };
      map[s] = d;
      map[s.transform] = d.transform;
      if (!s.activeSelf) d.SetActive(false);
      d.transform.localPosition = s.transform.localPosition;
      d.transform.localScale = s.transform.localScale;
      d.transform.localRotation = s.transform.localRotation;
      if (parent) d.transform.SetParent(parent, false);
      foreach (var c in s.components)
        if (!(c is Transform)) map[c] = d.Attach((Component)Activator.CreateInstance(c.GetType(), true));
      foreach (var child in s.transform.children) Copy(child.gameObject, d.transform, map);
      return d;
    }

    static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
    {
      for (var t = src.GetType(); t != typeof(Component); t = t.BaseType)
        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
          bool serialized = (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), false);
          if (!serialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
          // Generic fields such as List<T> keep the new instance's own initial value, while Unity
          // copies serialized lists into the clone.
          if (f.FieldType.IsGenericType) continue;
          f.SetValue(dst, Remap(f.GetValue(src), map));
        }
    }

    static object Remap(object v, Dictionary<object, object> map)
    {
      if (v is Object o) return map.TryGetValue(o, out var r) ? r : o;
      if (v is Array a)
      {
        var copy = (Array)a.Clone();
        for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
        return copy;
      }
      return v;
    }
  }
}
