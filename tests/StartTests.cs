using UnityEngine;
using Xunit;

public class StartTests
{
  [Fact]
  public void J1_ReturningPlayerLaunchesToHome()
  {
    using var g = new Game().Returning(("PrefsCoin", 120));
    g.Start(1f);
    Assert.True(g.Active("Splash"));
    g.Wait(2f);
    Assert.False(g.Go("Splash"));
    Assert.True(g.Logged("HOME LOADING END"));
    Assert.Equal("120", g.Label("Home/leftUI/CoinCount/myCoin"));
    Assert.Equal("lv1", g.Sprite("Home/leftUI/ParameterFrame/level"));
    Assert.Equal("100", g.Label("Home/leftUI/ParameterFrame/denom"));
    Assert.Equal("life_on", g.Sprite("Home/leftUI/Lifes/4"));
    Assert.Equal("home", g.BGM.clip.name);
    Assert.True(g.BGM.isPlaying);
    g.Wait(1f);
    string timer = g.Label("Home/enemyTimer");
    g.Wait(2f);
    Assert.True(int.Parse(g.Label("Home/enemyTimer")) < int.Parse(timer));
  }

  [Fact]
  public void J1_FirstRunShowsTheOpening()
  {
    using var g = new Game().Start();
    Assert.True(g.gm.tutorialFlag);
    Assert.False(g.Active("Home"));
    Assert.Equal("op_1", g.Sprite("Scenario/OpEd/picture"));
    Assert.Equal("opening", g.BGM.clip.name);
  }

  [Fact]
  public void J21_SavedOnQuitAndRestored()
  {
    using var g = new Game().Returning(("PrefsCoin", 100), ("PrefsLevel", 3), ("PrefsChara", 2), ("PrefsUseDeco3", 1), ("PrefsMyDeco3_1", 1));
    g.Start();
    g.gm.addMyCoin(25);
    g.Wait(1f);
    g.Tap("Home/rightUI/Setting");
    g.Wait(1f);
    g.Tap("Dialog/frames/dSetting/BGM");
    g.Restart();
    Assert.Equal("125", g.Label("Home/leftUI/CoinCount/myCoin"));
    Assert.Equal(3, g.gm.getLevel());
    Assert.Equal("chara02", g.Sprite("Home/Chara/chara"));
    Assert.Equal("decoration03_1", g.Sprite("Home/homeObj/Decorations/3/Sprite"));
    Assert.True(g.BGM.mute);
    Assert.NotEqual("", g.gm.GetTimeStamp());
  }

  [Fact]
  public void J21_PauseSavesCoins()
  {
    using var g = new Game().Returning().Start();
    g.gm.addMyCoin(7);
    Commands.Run("pause");
    Engine.Reset();
    g.Start();
    Assert.Equal(7, g.gm.getMyCoin());
  }

  [Fact]
  public void J22_SubScreensOpenSwitchAndGoBack()
  {
    using var g = new Game().Returning().Start();
    var ads = g.gm.adfuri;
    Assert.Contains(1, ads.shown);
    g.Tap("Home/rightUI/Book");
    g.Wait(1.5f);
    Assert.True(g.Active("SubUI/Screens/Book"));
    Assert.Equal("pagetitle_tx01a", g.Sprite("SubUI/anchorL/mainTitle"));
    Assert.Equal("pagetitle_tx01b", g.Sprite("SubUI/anchorL/subTitle"));
    Assert.Equal("menu", g.BGM.clip.name);
    Assert.DoesNotContain(1, ads.shown);
    Assert.False(g.Active("Home/items"));
    g.Tap("SubUI/anchorL/Quest");
    Assert.False(g.Active("SubUI/Screens/Book"));
    Assert.True(g.Active("SubUI/Screens/Quest"));
    Assert.Equal("pagetitle_tx04a", g.Sprite("SubUI/anchorL/mainTitle"));
    g.Tap("SubUI/anchorL/Back");
    g.Wait(1.5f);
    Assert.False(g.Active("SubUI/Screens/Quest"));
    Assert.False(g.Active("SubUI/anchorL"));
    Assert.Equal("home", g.BGM.clip.name);
    Assert.Contains(1, ads.shown);
    Assert.True(g.Active("Home/items"));
  }
}
