// The start (the Unity player's part): builds the scene, then reads the player's taps and touches as typed
// commands, one a line, and runs the game's frames. Debug.Log and the SDK stand-ins print as they come.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
  public static void Main()
  {
    Console.OutputEncoding = Encoding.UTF8;
    Console.InputEncoding = Encoding.UTF8;
    Scene.Build();
    string line;
    while ((line = Console.ReadLine()) != null)
      if (!Commands.Run(line)) return;
    Commands.Run("quit");
  }
}

public static class Commands
{
  // runs one command; false after quit
  public static bool Run(string line)
  {
    var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) return true;
    string arg = words.Length > 1 ? words[1].Trim() : "";
    switch (words[0])
    {
      case "show": Show(arg); break;
      case "tap": Tap(arg); break;
      case "touch":
        var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (xy.Length == 2 && Number(xy[0], out float x) && Number(xy[1], out float y)) Touch(x, y); else goto default;
        break;
      case "wait":
        if (Number(arg, out float seconds)) Engine.Run(seconds); else goto default;
        break;
      case "pause": Engine.SendToAll("OnApplicationPause", true); break;
      case "resume": Engine.SendToAll("OnApplicationPause", false); break;
      case "quit":
        Engine.SendToAll("OnApplicationQuit");
        PlayerPrefs.Save();
        return false;
      default: Console.WriteLine("commands: show [PATH], tap PATH, touch X Y, wait S, pause, resume, quit"); break;
    }
    return true;
  }

  static bool Number(string text, out float value)
  {
    return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
  }

  public static GameObject Find(string path)
  {
    var parts = path.Split('/', 2);
    foreach (var root in Engine.roots)
      if (root.name == parts[0])
      {
        var t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
        if (t) return t.gameObject;
      }
    return null;
  }

  // a click as NGUI's camera gives it, then a frame
  public static bool Tap(string path)
  {
    if (!UICamera.Click(Find(path)))
    {
      Console.WriteLine("nothing to tap at " + path);
      return false;
    }
    Engine.Step();
    return true;
  }

  // a finger on the screen for one frame
  public static void Touch(float x, float y)
  {
    Input.mousePosition = new Vector3(x, y, 0f);
    Input.pressed = true;
    Engine.Step();
    Input.pressed = false;
  }

  public static void Show(string path)
  {
    if (path == "")
      foreach (var root in Engine.roots) Show(root, root.name);
    else if (Find(path))
      Show(Find(path), path);
    else
      Console.WriteLine("nothing at " + path);
  }

  static void Show(GameObject go, string path)
  {
    if (!go.activeInHierarchy) return;
    Console.WriteLine(Describe(go, path));
    foreach (Transform child in go.transform) Show(child.gameObject, path + "/" + child.name);
  }

  public static string Describe(GameObject go, string path)
  {
    var p = go.transform.position;
    var text = new StringBuilder(path);
    if (go.tag != "Untagged") text.Append(" #" + go.tag);
    text.AppendFormat(CultureInfo.InvariantCulture, " ({0:0} {1:0})", p.x, p.y);
    var sprite = go.GetComponent<UISprite>();
    if (sprite && sprite.spriteName != "") text.Append(" [" + sprite.spriteName + (sprite.fillAmount < 1f ? " " + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "") + (sprite.color.r < 1f ? " gray" : "") + "]");
    var label = go.GetComponent<UILabel>();
    if (label && label.text != "") text.Append(" \"" + label.text.Replace("\n", "\\n") + "\"");
    var texture = go.GetComponent<UITexture>();
    if (texture && texture.mainTexture) text.Append(" texture");
    var button = go.GetComponent<UIButton>();
    if (button) text.Append(button.isEnabled ? " button" : " button(off)");
    var audio = go.GetComponent<AudioSource>();
    if (audio && audio.clip) text.Append(" ♪" + audio.clip.name + (audio.isPlaying ? " playing" : " paused") + (audio.mute ? " muted" : ""));
    return text.ToString();
  }
}
