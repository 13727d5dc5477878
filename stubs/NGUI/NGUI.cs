// Stand-in for NGUI, the UI kit (not here): widgets hold what they show, a button runs its onClick
// list when UICamera hands it a click, EventDelegate calls a method with parameters read at call time.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
  public Color color = Color.white;
  public int width = 100;
  public int height = 100;
  public float alpha { get { return color.a; } set { color.a = value; } }
  public float aspectRatio { get { return height == 0 ? 1f : (float)width / height; } }
  /// <summary>
  /// Does nothing in this stub, unlike NGUI, which resizes the widget to the native size of its
  /// sprite or texture.
  /// </summary>
  public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
  public string spriteName = "";
  /// <summary>
  /// A plain field here, so values outside 0 to 1 are kept, unlike NGUI, which clamps fillAmount.
  /// </summary>
  public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
  public string text = "";
}

public class UITexture : UIWidget
{
  public Texture mainTexture;
}

public class UICamera : MonoBehaviour
{
  static readonly List<UICamera> cameras = new List<UICamera>();
  void OnEnable() { cameras.Add(this); }
  void OnDisable() { cameras.Remove(this); }

  // a click reaches an active object with an enabled collider, while an enabled UICamera exists
  public static bool Click(GameObject target)
  {
    cameras.RemoveAll(c => !c);
    var box = target ? target.GetComponent<Collider>() : null;
    if (cameras.Count == 0 || !box || !box.enabled || !target.activeInHierarchy) return false;
    target.SendMessage("OnClick");
    return true;
  }
}

public class UIButton : MonoBehaviour
{
  public List<EventDelegate> onClick = new List<EventDelegate>();
  public GameObject tweenTarget;
  public string disabledSprite;
  [SerializeField] string mNormalSprite;

  UISprite Sprite { get { return (tweenTarget ? tweenTarget : gameObject).GetComponent<UISprite>(); } }

  public string normalSprite
  {
    get { return mNormalSprite; }
    set { mNormalSprite = value; if (Sprite) Sprite.spriteName = value; }
  }

  public bool isEnabled { get { var c = GetComponent<Collider>(); return c && c.enabled; } }

  public void OnEnabled()
  {
    if (Sprite) Sprite.spriteName = isEnabled || disabledSprite == null ? mNormalSprite : disabledSprite;
  }

  void OnClick()
  {
    if (isEnabled) EventDelegate.Execute(onClick);
  }
}

public class EventDelegate
{
  public MonoBehaviour target;
  public string methodName;
  public Parameter[] parameters;

  public EventDelegate(MonoBehaviour target, string methodName, params Parameter[] parameters)
  {
    this.target = target;
    this.methodName = methodName;
    this.parameters = parameters;
  }

  public class Parameter
  {
    public Object obj;
    public string field;
    public Parameter(Object obj, string field) { this.obj = obj; this.field = field; }

    public object value
    {
      get
      {
        if (string.IsNullOrEmpty(this.field)) return obj;
        var type = obj.GetType();
        var f = type.GetField(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return f != null ? f.GetValue(obj) : type.GetProperty(this.field).GetValue(obj);
      }
    }
  }

  public bool Execute()
  {
    if (!target) return false;
    var m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    var ps = m.GetParameters();
    var args = new object[ps.Length];
    for (int i = 0; i < ps.Length; i++)
    {
      object v = parameters[i].value;
      if (ps[i].ParameterType == typeof(Transform) && v is Component c) v = c.transform;
      if (ps[i].ParameterType == typeof(Transform) && v is GameObject g) v = g.transform;
      args[i] = v;
    }
    m.Invoke(target, args);
    return true;
  }

  public static void Execute(List<EventDelegate> list)
  {
    foreach (var d in list.ToArray()) d.Execute();
  }
}

public class UIScrollBar : MonoBehaviour
{
  /// <summary>
  /// Setting value here neither clamps it nor fires onChange, unlike NGUI's scroll bar.
  /// </summary>
  public float value;
}

public class UICenterOnChild : MonoBehaviour
{
  public delegate void OnCenterCallback();
  public OnCenterCallback onFinished;
  public GameObject centeredObject;
}

public class UISpriteAnimation : MonoBehaviour
{
  public string namePrefix = "";
}

public class UI2DSpriteAnimation : MonoBehaviour
{
  public Sprite[] frames = new Sprite[0];
  public int framesPerSecond = 30;
}

/// <summary>
/// Empty here, while NGUI's TweenRotation rotates its object over time.
/// </summary>
public class TweenRotation : MonoBehaviour { }
