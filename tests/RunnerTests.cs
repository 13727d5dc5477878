using System.Linq;
using UnityEngine;
using Xunit;

public class RunnerTests
{
  [Fact]
  public void TheRunGoesToTheGoal()
  {
    using var g = new Game().Returning(("PrefsLoginCount", 3)).Start(4f);
    g.StartRun("Easy");
    Assert.Equal("easy", g.BGM.clip.name);
    Assert.Contains(g.gm.adfuri.shown, i => i == 0);
    float x = g.Go("Play/Course").transform.position.x;
    g.Wait(0.5f);
    Assert.True(g.Go("Play/Course").transform.position.x < x);
    Assert.True(g.RunUntil(() => g.Below<FloorEdit>("Play/Course").Any(f => f.transform.localPosition.x > 3200f), 20f));
    Assert.True(g.RunUntil(() => g.Active("Play/gameClear"), 60f));
    Assert.Contains(g.SE.oneShots, c => c.name == "clearSE");
    Assert.True(g.RunUntil(() => g.Active("Result/ui"), 10f, false));
    Assert.Equal(1, g.gm.getGoalCount());
    Assert.True(g.gm.Play.cCount + g.gm.Play.eCount > 0);
  }

  [Fact]
  public void JumpAndDoubleJump()
  {
    using var g = new Game().Returning().Start(4f);
    g.StartRun();
    g.Tap("Play/mainUI/Jump");
    Assert.True(g.Player.GetComponent<Rigidbody2D>().velocity.y > 0f);
    g.Tap("Play/mainUI/Jump");
    Assert.Equal("twojump01", g.Sprite("Play/Player/body/character"));
    Assert.True(g.Go("Play/Player/body").GetComponent<TweenRotation>().enabled);
    g.Tap("Play/mainUI/Jump");
    g.Wait(0.1f);
    Assert.True(g.Player.GetComponent<Rigidbody2D>().velocity.y < 900f);
  }

  [Fact]
  public void ThreeFeverItemsMakeFeverUntilTheLine()
  {
    using var g = new Game().Returning().Start(4f);
    g.StartRun();
    for (int i = 0; i < 3; i++) { g.PutOnPlayer("FeverItem"); g.Wait(0.3f); }
    Assert.Equal(1.3f, Time.timeScale);
    Assert.True(g.Active("Play/dim"));
    Assert.True(g.Active("Play/Course/FeverLine"));
    Assert.Contains(g.SE.oneShots, c => c.name == "feverSE");
    Assert.True(g.RunUntil(() => Time.timeScale == 1f, 15f));
    Assert.False(g.Active("Play/dim"));
    Assert.Equal("count_fever0", g.Sprite("Play/mainUI/fever"));
  }

  [Fact]
  public void StompThenDamageThenThePit()
  {
    using var g = new Game().Returning().Start(4f);
    g.StartRun();
    int coins = g.gm.Play.cCount, knocks = Game.Field<int>(g.gm, "kEnemyPlay");
    var enemy = g.PutOnPlayer("StandEnemy");
    g.Wait(0.1f);
    Assert.False(enemy.activeSelf);
    Assert.Contains(g.Below<UISprite>("Play/Course/Objects"), s => s.spriteName == "effect");
    Assert.Equal(coins + g.gm.Play.knockCoin, g.gm.Play.cCount);
    Assert.True(g.Player.GetComponent<Rigidbody2D>().velocity.y > 0f);
    Assert.Equal(knocks + 1, Game.Field<int>(g.gm, "kEnemyPlay"));
    g.Wait(1f);
    for (int i = 0; i < 3; i++) { g.PutOnPlayer("FeverItem"); g.Wait(0.3f); }
    g.Go("Play/Course/Damage").transform.position = g.Player.position;
    g.Wait(0.1f);
    Assert.Contains(g.SE.oneShots, c => c.name == "damageSE");
    Assert.True(g.Player.GetComponent<Collider2D>().isTrigger);
    Assert.True(g.RunUntil(() => g.Active("Play/gameOver"), 5f, false));
    Assert.Contains(g.SE.oneShots, c => c.name == "gameOverSE");
    Assert.True(g.RunUntil(() => g.Active("Result/ui"), 10f, false));
    Assert.False(g.Active("Result/expBnousC"));
    Assert.Equal(1f, Time.timeScale);
    Assert.False(g.Go("Play/dim").activeSelf);
  }

  [Fact]
  public void PauseResumeAndBackHome()
  {
    using var g = new Game().Returning().Start(4f);
    g.StartRun();
    Assert.True(g.RunUntil(() => g.Below<FloorEdit>("Play/Course").Any(f => f.transform.localPosition.x > 3200f), 20f));
    g.Tap("Play/mainUI/Pause");
    Assert.Equal(0f, Time.timeScale);
    Assert.False(g.BGM.isPlaying);
    float x = g.Go("Play/Course").transform.position.x;
    g.Wait(1f);
    Assert.Equal(x, g.Go("Play/Course").transform.position.x);
    g.Tap("Play/pFrame/Resume");
    Assert.True(g.BGM.isPlaying);
    g.RunUntil(() => false, 0.5f);
    Assert.True(g.Go("Play/Course").transform.position.x < x);
    g.Tap("Play/mainUI/Pause");
    g.Tap("Play/pFrame/BackHome");
    Assert.Equal(1f, Time.timeScale);
    g.Wait(1.5f);
    Assert.False(g.Active("Play"));
    Assert.True(g.Active("Home"));
    Assert.Equal("home", g.BGM.clip.name);
    // the next run starts on the course laid from its start
    g.StartRun("Normal");
    Assert.True(g.Player.position.y > -160f);
    Assert.True(g.RunUntil(() => g.Active("Result/ui"), 60f));
  }

  // a run in the given mode that ends in the first pit, up to the result
  static void RunToResult(Game g, string mode = "Easy")
  {
    g.StartRun(mode);
    Assert.True(g.RunUntil(() => g.Active("Result/ui"), 40f, false));
    g.Wait(1f);
  }

  [Fact]
  public void ResultCountsBonusesAndAddsThemOnClose()
  {
    using var g = new Game().Returning(("PrefsCoin", 50), ("PrefsGameOver", 2), ("PrefsUseDeco3", 1), ("PrefsUseDeco8", 1), ("PrefsUseDeco11", 1)).Start(4f);
    RunToResult(g, "Normal");
    var result = g.Go("Result").GetComponent<Result>();
    int exp = g.gm.Play.eCount + 20;
    exp += Mathf.CeilToInt(exp * 0.1f);
    Assert.Equal(exp, result.sumExp);
    Assert.Equal(g.gm.Play.cCount + 20, result.sumCoin);
    Assert.Equal(exp.ToString(), g.Label("Result/ui/exp"));
    Assert.Equal("1", g.Label("Result/ui/play"));
    Assert.Equal("bonus_num2", g.Sprite("Result/expPlus10"));
    Assert.Equal("bonus_num1", g.Sprite("Result/expPercent10"));
    Assert.Equal("bonus_num2", g.Sprite("Result/coinPlus10"));
    Assert.True(g.Active("Result/cBalloon"));
    Assert.True(Kayac.Lobi.SDK.LobiRankingAPIBridge.scores.ContainsKey("playknock"));
    g.Tap("Result/ui/Close");
    Assert.Equal((50 + result.sumCoin).ToString(), g.Label("Home/leftUI/CoinCount/myCoin"));
    g.Wait(2.5f);
    Assert.Equal(exp.ToString(), g.Label("Home/leftUI/ParameterFrame/numer"));
    Assert.Equal(exp / 100f, g.Go("Home/leftUI/ParameterFrame/expBar").GetComponent<UISprite>().fillAmount, 3);
  }

  [Fact]
  public void ClearBonusForTheMode()
  {
    using var g = new Game().Returning().Start(4f);
    g.StartRun("Hard");
    Assert.True(g.RunUntil(() => g.Active("Result/ui"), 80f));
    var result = g.Go("Result").GetComponent<Result>();
    Assert.True(g.Active("Result/expBnousC"));
    Assert.Equal(g.gm.Play.cCount + Mathf.CeilToInt(g.gm.Play.cCount * (30 * 0.01f)), result.sumCoin);
    Assert.Equal("bonus_num3", g.Sprite("Result/clearCoinPercent10"));
    Assert.Equal(1, Kayac.Lobi.SDK.LobiRankingAPIBridge.scores["hardclearcount"]);
  }

  [Fact]
  public void LevelUpChangesCostumeOpensTheChapterAndAsksForAReview()
  {
    using var g = new Game().Returning(("PrefsExp", 99), ("PrefsUseDeco3", 1)).Start(4f);
    RunToResult(g);
    g.Tap("Result/ui/Close");
    g.Wait(2.2f);
    Assert.Equal(2, g.gm.getLevel());
    Assert.True(g.Active("Home/blackBg2"));
    Assert.True(g.Active("Home/Chara/anime1"));
    g.Wait(3.5f);
    Assert.True(g.Active("Dialog/frames/dLevelUP"));
    Assert.Equal("chara02", g.Sprite("Dialog/frames/dLevelUP/Chara"));
    Assert.Equal("chara02", g.Sprite("Home/Chara/chara"));
    g.Tap("Dialog/frames/closeBtn");
    g.Wait(1.5f);
    Assert.True(g.Logged("LoadScenario : Scenario2"));
    g.Talks(3);
    Assert.False(g.Active("Scenario"));
    Assert.False(g.Active("Home/blackBg2"));
    Assert.Equal(1, g.gm.getItem(1));
    Assert.True(g.Active("Dialog/frames/dReview"));
    g.Wait(1f);
    g.Tap("Dialog/frames/dReview/Review");
    Assert.Equal(5, g.gm.getItem(0));
    Assert.True(g.Logged("[Application] OpenURL"));
    Assert.Equal(1, PlayerPrefs.GetInt("PrefsReview"));
  }

  [Fact]
  public void LevelTenEndsTheStory()
  {
    using var g = new Game().Returning(("PrefsLevel", 10), ("PrefsExp", 1199), ("PrefsUseDeco3", 1), ("PrefsReview", 1)).Start(4f);
    RunToResult(g);
    g.Tap("Result/ui/Close");
    g.Wait(4f);
    Assert.Equal(11, g.gm.getLevel());
    Assert.True(g.Logged("LoadScenario : Scenario11"));
    g.Talks(2);
    Assert.Equal("ending", g.BGM.clip.name);
    Assert.Equal("ed_1", g.Sprite("Scenario/OpEd/picture"));
    for (int i = 0; i < 3; i++) g.Tap("Scenario/OpEd");
    g.Wait(1.5f);
    Assert.False(g.Active("Scenario"));
    Assert.True(g.Active("Dialog/frames/dMessage"));
    Assert.StartsWith("ゲームクリアおめでとう", g.Label("Dialog/frames/dMessage/txtLabel"));
  }
}
