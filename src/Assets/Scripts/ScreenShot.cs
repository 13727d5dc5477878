/*
 * Captures the screen once rendering has finished, saves it as a PNG under the persistent data
 * path, shows it in the given UITexture and opens the dialog. Posting to Twitter or Facebook
 * attaches that same saved file along with a character's text. Posting therefore depends on a
 * capture having been written first.
 */
using UnityEngine;
using System.Collections;
using System.IO;

/// 画面を撮ってダイアログに表示、SNSへ投稿
public class ScreenShot : MonoBehaviour
{
  private Texture2D shotTexture;

  private string FilePath
  {
    get { return Application.persistentDataPath + "/screenshot.png"; }
  }

  public void shot(UITexture texture)
  {
    StartCoroutine(Capture(texture));
  }

  /// 描画が終わってから撮る
  private IEnumerator Capture(UITexture texture)
  {
    // ReadPixels needs the finished frame, so the capture waits for the end of the frame.
    yield return new WaitForEndOfFrame();

    Texture2D tex = new Texture2D(Screen.width, Screen.height);
    tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
    tex.Apply();
    GameManager.Instance.Home.ShowObject(); //撮るために隠したホームを戻す
    Directory.CreateDirectory(Application.persistentDataPath);
    File.WriteAllBytes(FilePath, tex.EncodeToPNG());

    // Only the latest capture's texture is kept alive, and the earlier one is freed before the new
    // one replaces it.
    Destroy(shotTexture); //前に撮った画像を捨てる
    shotTexture = tex;
    texture.mainTexture = tex;
    GameManager.Instance.dialog.ShowDialog();
  }

  public void PostFaceBook(int num)
  {
    Post(SocialConnector.ServiceType.Facebook, num);
  }

  public void PostTwitter(int num)
  {
    Post(SocialConnector.ServiceType.Twitter, num);
  }

  /// num : キャラ番号(1〜11)
  private void Post(SocialConnector.ServiceType type, int num)
  {
    // num is 1-based, so 3 reads cTexts[2].
    SocialConnector.PostMessage(type,
                                string.Format("◆◇タマと駄菓子屋ものがたり◇◆\n{0}", GameManager.Instance.cTexts[num - 1]),
                                string.Empty,
                                FilePath);
  }
}
