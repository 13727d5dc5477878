/*
 * Drives the game through the Game test harness from launch into the home screen and its
 * sub-screens. It checks what a returning player sees against a first run, whether progress
 * survives a restart or a pause command, and which taps the command layer refuses. Each test
 * builds its own Game in a using block, so it is disposed when the test ends. Time moves only
 * through the Start and Wait arguments, so each assertion depends on the seconds passed before it.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
  [Fact]
  public void ReturningPlayerLaunchesToHome()
  {
    using var g = new Game().Returning(("PrefsCoin", 120));
    // After one second the splash is still up; after three seconds in total it must be gone and
    // the home load logged.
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
    // The enemy timer is read once, then again two seconds later, and the second number must be
    // smaller, so the timer counts down while home is shown.
    g.Wait(1f);
    string timer = g.Label("Home/enemyTimer");
    g.Wait(2f);
    Assert.True(int.Parse(g.Label("Home/enemyTimer")) < int.Parse(timer));
  }

  [Fact]
  public void FirstRunShowsTheOpening()
  {
    // With no Returning call this is a first run, so the tutorial flag is set and the opening page
    // replaces Home.
    using var g = new Game().Start();
    Assert.True(g.gm.tutorialFlag);
    Assert.False(g.Active("Home"));
    Assert.Equal("op_1", g.Sprite("Scenario/OpEd/picture"));
    Assert.Equal("opening", g.BGM.clip.name);
  }

  [Fact]
  public void SavedOnQuitAndRestored()
  {
    // These stored values set up coin earning, level 3 and decoration set 3 before the game
    // starts.
    using var g = new Game().Returning(("PrefsEnemyTime", 1), ("PrefsLevel", 3), ("PrefsUseDeco3", 1), ("PrefsMyDeco3_1", 1)).Start();
    g.EarnCoins();
    Assert.Equal(3, g.gm.getMyCoin());
    g.Tap("Home/rightUI/Setting");
    g.Tap("Dialog/frames/dSetting/BGM");
    g.Tap("Home/rightUI/Book");
    // The 1.5 second wait lets the Book screen open before its grid is tapped.
    g.Wait(1.5f);
    g.Tap("SubUI/Screens/Book/Grid/3");
    g.Tap("SubUI/Screens/Book/Detail/Change");
    // The mute toggle and the decoration change come before Restart, so the assertions below check
    // that both were stored.
    g.Restart();
    Assert.Equal("3", g.Label("Home/leftUI/CoinCount/myCoin"));
    Assert.Equal(3, g.gm.getLevel());
    Assert.Equal("chara03", g.Sprite("Home/Chara/chara"));
    Assert.Equal("decoration03_1", g.Sprite("Home/homeObj/Decorations/3/Sprite"));
    Assert.True(g.BGM.mute);
    Assert.Equal(1, PlayerPrefs.GetInt("PrefsKnockHomeEnemy"));
    Assert.NotEqual("", g.gm.GetTimeStamp());
  }

  [Fact]
  public void PauseSavesCoins()
  {
    using var g = new Game().Returning(("PrefsEnemyTime", 1)).Start();
    g.EarnCoins();
    // Only the pause command comes between earning and the reset, so the three coins must have
    // been saved by pause.
    Commands.Run("pause");
    Engine.Reset();
    g.Start();
    Assert.Equal(3, g.gm.getMyCoin());
  }

  [Fact]
  public void TapOnNothingClickableIsRefused()
  {
    using var g = new Game().Returning().Start(4f);
    // Each of these four taps is refused. Run still reports true for a touch with a negative value
    // and for a wait with a non-numeric value.
    Assert.False(Commands.Tap("GameManager/Home/rightUI/Quest/ClearIcon"));
    Assert.False(Commands.Tap("GameManager/Play/mainUI/Jump"));
    Assert.False(Commands.Tap("GameManager/NoSuchThing"));
    Assert.False(Commands.Tap("GameManager/Dialog/frames/closeBtn"));
    Assert.True(Commands.Run("touch -30"));
    Assert.True(Commands.Run("wait x"));
    Assert.True(g.Logged("nothing to tap at GameManager/Play/mainUI/Jump"));
    Assert.True(Commands.Run("tap GameManager/Home/rightUI/Book"));
    // The quit command is the one Run call here that reports false.
    Assert.False(Commands.Run("quit"));
  }

  [Fact]
  public void SubScreensOpenSwitchAndGoBack()
  {
    using var g = new Game().Returning().Start();
    var ads = g.gm.adfuri;
    // Ad 1 shows on home, is removed while a sub-screen is open, and is back after Back.
    Assert.Contains(1, ads.shown);
    g.Tap("Home/rightUI/Book");
    g.Wait(1.5f);
    Assert.True(g.Active("SubUI/Screens/Book"));
    Assert.Equal("pagetitle_tx01a", g.Sprite("SubUI/anchorL/mainTitle"));
    Assert.Equal("pagetitle_tx01b", g.Sprite("SubUI/anchorL/subTitle"));
    Assert.Equal("menu", g.BGM.clip.name);
    Assert.DoesNotContain(1, ads.shown);
    Assert.False(g.Active("Home/items"));
    // Switching tabs inside SubUI needs no wait, but going Back does need the 1.5 second wait
    // before home is checked.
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
