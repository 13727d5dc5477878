using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests
{
  [Fact]
  public void ChildrenComeAndDropCoinsThatFlyToTheCounter()
  {
    using var g = new Game().Returning(("PrefsEnemyTime", 1), ("PrefsCoin", 10)).Start();
    g.Wait(5f);
    Assert.Contains(g.SE.oneShots, c => c.name == "encountSE");
    var kids = g.Kids();
    Assert.Equal(g.gm.getMaxEnemy(), kids.Count);
    Assert.All(kids, k => Assert.InRange(k.transform.position.x, g.gm.LeftX, g.gm.RightX));
    Assert.All(kids, k => Assert.InRange(k.transform.position.y, g.gm.BottomY, g.gm.TopY));
    var before = kids[1].transform.position;
    g.Wait(1f);
    Assert.NotEqual(before.x, kids[1].transform.position.x);

    g.TouchKid(kids[0]);
    g.Wait(1.5f);
    Assert.False(kids[0].gameObject.activeSelf);
    var coins = g.Coins();
    Assert.Equal(g.gm.getDropCoins(), coins.Count);
    Assert.All(coins, c => Assert.Equal(0f, c.GetComponent<Rigidbody2D>().velocity.y));
    Commands.Touch(coins[0].transform.position.x, coins[0].transform.position.y);
    g.Wait(1f);
    Assert.False(coins[0].activeSelf);
    Assert.Equal("11", g.Label("Home/leftUI/CoinCount/myCoin"));
    // a full pool gives the tutorial's tagged child from its idle ones
    var pool = Game.Field<EnemyPool>(g.gm.Home, "enPool");
    pool.maxCount = kids.Count;
    pool.GetInstance(1, "tEnemy", 0f, 0f);
    Assert.True(kids[0].gameObject.activeSelf);
    Assert.Equal("tEnemy", kids[0].tag);
    Commands.Run("pause");
    Assert.Equal(1, PlayerPrefs.GetInt("PrefsKnockHomeEnemy"));
    Assert.Equal(11, PlayerPrefs.GetInt("PrefsCoin"));
  }

  [Fact]
  public void CutBackAndStopwatch()
  {
    using var g = new Game().Returning(("PrefsEnemyTime", 1), ("PrefsItemCount0", 2)).Start();
    g.Wait(5f);
    g.TouchKid(g.Kids()[0]);
    Assert.True(g.Active("Home/cutBackBtn"));
    int time = g.gm.Home.enemyTime;
    g.Tap("Home/cutBackBtn");
    Assert.Equal(time - 10, g.gm.Home.enemyTime);
    Assert.False(g.Active("Home/cutBackBtn"));
    Assert.True(g.Active("Dialog/frames/dEERecommend"));
    g.Wait(1f);
    g.Tap("Dialog/frames/dEERecommend/Watch");
    g.Wait(1f);
    g.Tap("Dialog/frames/dEnemyItem/Use");
    Assert.Equal("2コ", g.Label("Dialog/frames/dUseItem/bLabel"));
    Assert.Equal("1コ", g.Label("Dialog/frames/dUseItem/aLabel"));
    g.Wait(3f);
    Assert.Equal(g.gm.getMaxEnemy(), g.Kids().Count);
    g.Tap("Dialog/frames/dUseItem/OK");
    g.Tap("Home/leftUI/Watch");
    g.Tap("Home/leftUI/Watch");
    Assert.True(g.Active("Dialog/frames/dEnemyItem"));
  }

  [Fact]
  public void NoStopwatchSaysSo()
  {
    using var g = new Game().Returning().Start(4f);
    g.Tap("Home/leftUI/Watch");
    Assert.True(g.Active("Dialog/frames/dMessage"));
    Assert.Equal("アイテムを所持していません!", g.Label("Dialog/frames/dMessage/txtLabel"));
  }

  [Fact]
  public void LivesAreSpentAndComeBack()
  {
    using var g = new Game().Returning(("PrefsLifeCount", 4), ("PrefsLifeTime", 3)).Start(4f);
    Assert.Equal("life_off", g.Sprite("Home/leftUI/Lifes/4"));
    g.Wait(3f);
    Assert.Equal("life_on", g.Sprite("Home/leftUI/Lifes/4"));
    g.Tap("Home/startBtn");
    g.Wait(1f);
    g.Tap("Dialog/frames/dSelect/Easy");
    Assert.Equal("life_off", g.Sprite("Home/leftUI/Lifes/4"));
    g.Wait(1f);
    Assert.Equal("9:59", g.Label("Home/leftUI/Lifes/lifeTimer"));
  }

  [Fact]
  public void NoLifeRefusesTheStartAndTheLifeItemRefillsUpToFive()
  {
    using var g = new Game().Returning(("PrefsLifeCount", 0), ("PrefsItemCount1", 2)).Start(4f);
    g.Tap("Home/startBtn");
    g.Wait(1f);
    g.Tap("Dialog/frames/dSelect/Easy");
    Assert.True(g.Active("Dialog/frames/dLERecommend"));
    Assert.False(g.Active("Home/transitionAnime"));
    g.Wait(1f);
    g.Tap("Dialog/frames/dLERecommend/Life");
    g.Wait(1f);
    g.Tap("Dialog/frames/dLifeItem/Use");
    Assert.Equal(5, g.gm.Home.lifeCount);
    g.Wait(1f);
    g.Tap("Dialog/frames/dUseItem/OK");
    g.Tap("Home/leftUI/Life");
    g.Wait(1f);
    g.Tap("Dialog/frames/dLifeItem/Use");
    Assert.Equal(5, g.gm.Home.lifeCount);
    Assert.Equal(0, g.gm.getItem(1));
  }

  [Fact]
  public void LivesRecoveredWhileAway()
  {
    string away = System.DateTime.Now.AddSeconds(-1000).ToString();
    using var g = new Game().Returning(("PrefsLifeCount", 2), ("PrefsLifeTime", 100), ("PrefsTimeStamp", away)).Start();
    Assert.Equal(4, g.gm.Home.lifeCount);
    Assert.InRange(g.gm.Home.lifeTime, 298, 300);
  }

  [Fact]
  public void DailyBonusOncePerDay()
  {
    using var g = new Game().Saves(("PrefsTutorial", 1), ("PrefsLevel", 1)).Start(4f);
    Assert.True(g.Active("Dialog/frames/dDaily"));
    int item = g.Sprite("Dialog/frames/dDaily/bonusItem") == "item_01" ? 0 : 1;
    Assert.Equal(1, g.gm.getItem(item));
    Assert.Equal(1, PlayerPrefs.GetInt("PrefsLoginCount"));
    g.Restart(4f);
    Assert.False(g.Active("Dialog/frames/dDaily"));
    Assert.Equal(1, g.gm.getItem(item));
    Assert.Equal(1, PlayerPrefs.GetInt("PrefsLoginCount"));
  }

  [Fact]
  public void BannersFollowTheScreens()
  {
    using var g = new Game().Returning().Start(4f);
    var ads = g.gm.adfuri;
    Assert.Equal(new[] { 1, 2 }, ads.shown.OrderBy(i => i));
    g.Tap("Home/startBtn");
    g.Wait(1f);
    g.Tap("Dialog/frames/dSelect/Easy");
    g.Wait(3f);
    Assert.Equal(new[] { 0 }, ads.shown);
  }

  [Fact]
  public void InterstitialIsDrawnOnTheSubScreens()
  {
    using var g = new Game().Returning();
    Random.InitState(7);
    g.Start(4f);
    var nend = NendUnityPlugin.AD.NendAdInterstitial.Instance;
    g.Tap("Home/rightUI/Book");
    g.Wait(1.5f);
    for (int i = 0; i < 20; i++) g.Tap(i % 2 == 0 ? "SubUI/anchorL/Shop" : "SubUI/anchorL/Book");
    Assert.InRange(nend.shown, 1, 20);
  }

  [Fact]
  public void AdDeleteItemShowsNoAd()
  {
    using var g = new Game().Returning();
    new AppCCloud().Purchase.SetItemCount("delete_ad", 1);
    g.Start(4f);
    Assert.True(g.gm.adDeleteFlag);
    Assert.Empty(g.gm.adfuri.shown);
    g.Tap("Home/rightUI/Book");
    g.Wait(1.5f);
    for (int i = 0; i < 20; i++) g.Tap(i % 2 == 0 ? "SubUI/anchorL/Shop" : "SubUI/anchorL/Book");
    Assert.Equal(0, NendUnityPlugin.AD.NendAdInterstitial.Instance.shown);
  }
}
