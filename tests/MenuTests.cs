using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
  static void Open(Game g, string screen)
  {
    g.Tap("Home/rightUI/" + screen);
    g.Wait(1.5f);
  }

  [Fact]
  public void QuestsShowTargetsPayRewardsAndMoveOn()
  {
    using var g = new Game().Returning(("PrefsLoginCount", 2), ("PrefsQuestAchive0", 1), ("PrefsKnockHomeEnemy", 100), ("PrefsQuestAchive17", 3), ("PrefsCoin", 10)).Start(4f);
    Assert.True(g.Active("Home/rightUI/Quest/ClearIcon"));
    Open(g, "Quest");
    string q = "SubUI/Screens/Quest/Page1/";
    Assert.Equal("ゲームを\n2日プレイしよう", g.Label(q + "0/Label"));
    Assert.Equal("+1", g.Label(q + "0/Fee"));
    Assert.Equal("+300", g.Label(q + "1/Fee"));
    Assert.True(g.Active(q + "0/Clear"));
    Assert.True(g.Active("SubUI/Screens/Quest/Page3/17/Acquired"));
    g.Tap(q + "0/Clear");
    Assert.Equal(1, g.gm.getItem(1));
    Assert.Equal("ゲームを\n3日プレイしよう", g.Label(q + "0/Label"));
    Assert.False(g.Active(q + "0/Clear"));
    Assert.Equal(2, PlayerPrefs.GetInt("PrefsQuestAchive0"));
    g.Wait(1f);
    g.Tap(q + "1/Clear");
    Assert.Equal(310, g.gm.getMyCoin());
    Assert.Equal("+500", g.Label(q + "1/Fee"));
    g.Wait(1f);
    g.Tap(q + "2");
    Assert.Equal("このクエストは\nまだクリアしていません!", g.Label("Dialog/frames/dMessage/txtLabel"));
    g.Tap("SubUI/Screens/Quest/nextBtn");
    g.Wait(0.6f);
    Assert.Equal(0.5f, g.Go("SubUI/Screens/Quest/scroll").GetComponent<UIScrollBar>().value);
    Assert.True(g.Active("SubUI/Screens/Quest/preBtn"));
    g.Tap("SubUI/Screens/Quest/nextBtn");
    g.Wait(0.6f);
    Assert.False(g.Active("SubUI/Screens/Quest/nextBtn"));
    g.Tap("SubUI/Screens/Quest/preBtn");
    g.Wait(0.6f);
    Assert.Equal(0.5f, g.Go("SubUI/Screens/Quest/scroll").GetComponent<UIScrollBar>().value);
  }

  [Fact]
  public void ShopCountsPaidItemsStoreAndWalls()
  {
    using var g = new Game().Returning(("PrefsItemCount0", 3), ("PrefsItemCount1", 2));
    var store = new AppCCloud().Purchase;
    store.SetItemCount("enemy_drop_coin_plus", 1);
    g.Start(4f);
    Assert.Equal(9, g.gm.getItem(0));
    Assert.Equal(5, g.gm.getDropCoins());
    Open(g, "Shop");
    g.Wait(0.6f);
    string s = "SubUI/Screens/Shop/";
    Assert.Equal("9", g.Label(s + "item1"));
    Assert.Equal("2", g.Label(s + "item2"));
    Assert.Equal("soldout", g.Sprite(s + "Page2/Pay0"));
    Assert.Equal("Pay1", g.Sprite(s + "Page2/Pay1"));
    Assert.False(Commands.Tap("GameManager/" + s + "Page2/Pay0"));
    g.Tap(s + "Page1/Watch");
    Assert.True(g.Logged("[AppCCloud] purchase view opened"));
    Commands.Run("pause");
    store.SetItemCount("watch", 12);
    Commands.Run("resume");
    g.Wait(0.6f);
    Assert.Equal("12", g.Label(s + "item1"));
    g.Tap(s + "Page3/Reward");
    Assert.True(g.Logged("[Metaps] offer wall opened"));
    g.Tap(s + "Page3/WallAd");
    Assert.True(g.Logged("[AppliPromotion] wall ad opened"));
  }

  [Fact]
  public void MakeoverBuysAndSelectsDecorations()
  {
    using var g = new Game().Returning(("PrefsCoin", 5000), ("PrefsMyDeco1_1", 1)).Start(4f);
    g.Tap("Home/leftBtn");
    Assert.Equal(0f, g.Go("Home/homeObj").transform.localPosition.y);
    Assert.True(g.Active("SubUI/Screens/Makeover"));
    string m = "SubUI/Screens/Makeover/frame/";
    g.Tap("Home/homeObj/Decorations/3");
    Assert.Equal("特殊効果なし", g.Label(m + "thumbnailView/catBalloon"));
    Assert.True(g.Active(m + "thumbnailView/Grid/1/Lock"));
    g.Tap(m + "thumbnailView/Grid/1");
    Assert.True(g.Active(m + "BuyView"));
    Assert.Equal("鈴集め大会での獲得すず+20個ボーナス", g.Label(m + "BuyView/itemDescript"));
    Assert.Equal("1200", g.Label("SubUI/Screens/Makeover/price"));
    g.Tap(m + "BuyView/Buy");
    Assert.Equal(3800, g.gm.getMyCoin());
    Assert.Equal("6", g.Label("SubUI/Screens/Makeover/compNum"));
    Assert.True(g.Active("Dialog/frames/dBuyMessage"));
    Assert.Contains("event Buy/deco1", GoogleAnalytics.instance.hits);
    Assert.False(g.Active(m + "thumbnailView/Grid/1/Lock"));
    g.Wait(1f);
    g.Tap("Dialog/frames/dBuyMessage/UseNow");
    Assert.Equal(1, g.gm.getUseDeco(3));
    Assert.Equal("decoration03_1", g.Sprite("Home/homeObj/Decorations/3/Sprite"));
    Assert.Equal("decoration03b_1", g.Sprite("Home/homeObj/b3"));

    g.Tap("Home/homeObj/Decorations/1");
    g.Tap(m + "thumbnailView/Grid/1");
    g.Tap(m + "thumbnailView/Select");
    Assert.Equal(9, g.Go("Home").GetComponent<HomePart>().GetType().GetField("maxEnemy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(g.gm.Home));

    g.Wait(1f);
    g.Tap("Home/homeObj/Decorations/11");
    g.Tap(m + "thumbnailView/Grid/3");
    g.Tap(m + "BuyView/Buy");
    Assert.Equal("所持コインが足りません!", g.Label("Dialog/frames/dMessage/txtLabel"));
    Assert.Equal(3800, g.gm.getMyCoin());
    g.Wait(1f);
    g.Tap("Dialog/frames/closeBtn");
    g.Tap(m + "Close");
    g.Tap("SubUI/Screens/Makeover/anchorR/Back");
    Assert.Equal(800f, g.Go("Home/homeObj").transform.localPosition.y);
    Assert.False(g.Active("SubUI/Screens/Makeover"));
    Assert.False(g.Active("Home/homeObj/Decorations/2"));
  }

  [Fact]
  public void BookOpensCostumesUpToTheLevel()
  {
    using var g = new Game().Returning(("PrefsLevel", 3), ("PrefsPlayCount2", 4), ("PrefsGoalCount2", 1)).Start(4f);
    Open(g, "Book");
    string b = "SubUI/Screens/Book/";
    Assert.Equal("thumbnail_c03", g.Sprite(b + "Grid/3/Icon"));
    Assert.False(Commands.Tap("GameManager/" + b + "Grid/4"));
    g.Tap(b + "Grid/2");
    Assert.Equal("4", g.Label(b + "Detail/playCount"));
    Assert.Equal("1", g.Label(b + "Detail/goalCount"));
    Assert.Equal("thumbnail_c02_n", g.Sprite(b + "Detail/cName"));
    Assert.Equal(g.gm.cTexts[1], g.Label(b + "Detail/cLabel"));
    Assert.Equal("chara02", g.Sprite(b + "Detail/Chara"));
    g.Tap(b + "Detail/Change");
    Assert.Equal(2, g.gm.getChara());
    Assert.Equal("chara02", g.Sprite("Home/Chara/chara"));
    Assert.False(g.Active(b + "Detail"));
    g.Tap(b + "Grid/11");
    Assert.StartsWith("シークレットタマ", g.Label("Dialog/frames/dMessage/txtLabel"));
  }

  [Fact]
  public void SettingsSwitchSoundAndOpenDialogs()
  {
    using var g = new Game().Returning().Start(4f);
    g.Tap("Home/rightUI/Setting");
    string d = "Dialog/frames/dSetting/";
    Assert.Equal("on", g.Sprite(d + "BGM"));
    g.Tap(d + "BGM");
    g.Tap(d + "SE");
    Assert.Equal("off", g.Sprite(d + "BGM"));
    Assert.Equal("off", g.Sprite(d + "SE"));
    Assert.True(g.BGM.mute);
    Assert.True(g.SE.mute);
    Commands.Run("pause");
    Assert.Equal(0, PlayerPrefs.GetInt("BGMONOFF"));
    Assert.Equal(0, PlayerPrefs.GetInt("SEONOFF"));
    g.Tap(d + "BGM");
    Assert.False(g.BGM.mute);
    g.Wait(1f);
    g.Tap(d + "Credit");
    Assert.True(g.Active("Dialog/frames/dCredit"));
    Assert.False(g.Active("Dialog/frames/dSetting"));
    g.Wait(1f);
    g.Tap("Dialog/frames/closeBtn");
    Assert.False(g.Active("Dialog/frames"));
    g.Tap("Home/rightUI/Setting");
    g.Wait(1f);
    g.Tap(d + "State");
    Assert.False(g.Active("Dialog/frames/closeBtn"));
    g.Wait(1f);
    g.Tap("Dialog/frames/dState/Close");
    Assert.True(g.Go("Dialog/frames/closeBtn").activeSelf);
  }

  [Fact]
  public void ScreenshotDialogAndPosts()
  {
    using var g = new Game().Returning().Start(4f);
    g.Tap("Home/rightUI/ScreenShot");
    Assert.True(g.Logged("HideObject"));
    g.Wait(0.1f);
    Assert.True(g.Active("Dialog/frames/dScreenShot"));
    Assert.NotNull(g.Go("Dialog/frames/dScreenShot/texture").GetComponent<UITexture>().mainTexture);
    var png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "screenshot.png"));
    Assert.Equal(0x89, png[0]);
    g.Tap("Dialog/frames/dScreenShot/Facebook");
    g.Tap("Dialog/frames/dScreenShot/Twitter");
    Assert.True(g.Logged("[SocialConnector] Facebook post: ◆◇タマと駄菓子屋ものがたり◇◆ キレイな毛並み"));
    Assert.False(g.Logged("[SocialConnector] Twitter"));
    g.Wait(2f);
    g.Tap("Dialog/frames/dScreenShot/Twitter");
    Assert.True(g.Logged("[SocialConnector] Twitter post"));
    g.Tap("Dialog/frames/closeBtn");
    Assert.True(g.Active("Home/main"));
    Assert.False(g.Active("Dialog/frames"));
    g.Tap("Home/rightUI/Setting");
    g.Tap("Dialog/frames/dSetting/Facebook");
    Assert.True(g.Logged("Facebook post: ◆◇タマと駄菓子屋ものがたり◇◆（育成×アクションゲームアプリ）"));
  }

  [Fact]
  public void RankingSendsTheHomeScoreAndShowsTheView()
  {
    using var g = new Game().Returning(("PrefsKnockHomeEnemy", 42)).Start(4f);
    g.Tap("Home/rightUI/Ranking");
    Assert.Equal(42, Kayac.Lobi.SDK.LobiRankingAPIBridge.scores["homeknock"]);
    Assert.True(g.Logged("[Lobi] PresentRanking"));
  }
}
