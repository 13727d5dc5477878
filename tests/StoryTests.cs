/*
 * Plays the story flow through the harness: the first-run opening pages, chapter one's dialogue,
 * the tutorial, and chapter replay from the Story screen. In the tutorial the player taps an
 * enemy, collects its coins, finishes a run and gets a reward. OpeningAndChapterOne is shared
 * setup that leaves a fresh game on the tutorial's first line, so the tutorial test counts its
 * taps from there. The tap, Talks and wait counts match the page and line counts the assertions
 * expect.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests
{
  // the first run up to the tutorial's first words
  static void OpeningAndChapterOne(Game g)
  {
    // Four taps page through the opening, since one tap moves op_1 to op_2. Six Talks then match
    // the single tap, Talks(4) and final tap that reach the tutorial in the next test.
    for (int i = 0; i < 4; i++) g.Tap("Scenario/OpEd");
    g.Wait(2f);
    g.Talks(6);
    g.Wait(2f);
  }

  [Fact]
  public void OpeningPagesThenChapterOneTalks()
  {
    using var g = new Game().Start();
    Assert.Equal("op_1", g.Sprite("Scenario/OpEd/picture"));
    g.Tap("Scenario/OpEd");
    Assert.Equal("op_2", g.Sprite("Scenario/OpEd/picture"));
    Assert.StartsWith("お店をひとりで", g.Label("Scenario/OpEd/page"));
    for (int i = 0; i < 3; i++) g.Tap("Scenario/OpEd");
    g.Wait(2f);
    Assert.False(g.Active("Scenario/OpEd"));
    Assert.Equal("talk_tama", g.Sprite("Scenario/Chapter/leftChara"));
    Assert.Equal("talk_grandma", g.Sprite("Scenario/Chapter/rightChara"));
    // Only the red channel is compared. The non-speaking side is grayed, starting with the left
    // character, and one tap moves the gray to the right.
    Assert.Equal(Color.gray.r, g.Go("Scenario/Chapter/leftChara").GetComponent<UISprite>().color.r);
    g.Tap("Scenario/Chapter");
    Assert.Equal(Color.gray.r, g.Go("Scenario/Chapter/rightChara").GetComponent<UISprite>().color.r);
    Assert.StartsWith("そうだねえ", g.Label("Scenario/Chapter/talk"));
    g.Talks(4);
    Assert.StartsWith("まかせて", g.Label("Scenario/Chapter/talk"));
    g.Tap("Scenario/Chapter");
    g.Wait(2f);
    Assert.True(g.Active("Scenario/Tutorial"));
    Assert.True(g.Active("Home"));
    Assert.Equal("icon_grandma", g.Sprite("Scenario/Tutorial/icon"));
  }

  [Fact]
  public void TutorialStepByStepEndsSaved()
  {
    using var g = new Game().Start();
    OpeningAndChapterOne(g);
    g.Tap("Scenario");
    g.Wait(2.5f);
    // A tap and a 2.5 second wait spawn exactly one child tagged tEnemy. Touching it drops three
    // coins with Rigidbody2D under Home/tItems.
    var child = g.Kids().Single();
    Assert.Equal("tEnemy", child.tag);
    g.Tap("Scenario");
    g.Tap("Scenario");
    g.TouchKid(child);
    g.Wait(1.5f);
    var coins = g.Below<Rigidbody2D>("Home/tItems");
    Assert.Equal(3, coins.Count);
    g.Tap("Scenario");
    // Each coin is touched at its own world position, and half a second later the tItems holder is
    // gone.
    foreach (var c in coins) Commands.Touch(c.transform.position.x, c.transform.position.y);
    g.Wait(0.5f);
    Assert.False(g.Go("Home/tItems"));
    for (int i = 0; i < 9; i++) g.Tap("Scenario");
    g.Wait(1.5f);
    Assert.True(g.Active("Home/startBtn/Arrow"));
    // The Scenario collider is disabled so the start button can be reached, and BackHome stays
    // disabled during the run. RunUntil allows up to 60 seconds for the result screen.
    Assert.False(g.Go("Scenario").GetComponent<Collider>().enabled);
    g.StartRun();
    Assert.False(g.Go("Play/pFrame/BackHome").GetComponent<Collider>().enabled);
    Assert.True(g.RunUntil(() => g.Active("Result/ui"), 60f));
    g.Tap("Result/ui/Close");
    g.Wait(1f);
    Assert.True(g.Active("Home/leftUI/ParameterFrame/Arrow"));
    Assert.True(g.gm.getMyExp() < 100);
    g.Wait(4f);
    for (int i = 0; i < 5; i++) g.Tap("Scenario");
    g.Wait(2.5f);
    // The final total is the run's sumCoin plus 1500, so the tutorial ending adds 1500 coins.
    Assert.Equal(g.Go("Result").GetComponent<Result>().sumCoin + 1500, g.gm.getMyCoin());
    g.Tap("Scenario");
    Assert.False(g.gm.tutorialFlag);
    Assert.False(g.Active("Scenario"));
    Assert.Equal(1, PlayerPrefs.GetInt("PrefsTutorial"));
    Assert.Equal(1, PlayerPrefs.GetInt("PrefsLevel"));
    Assert.True(g.Active("Home/rightUI/Book"));
    // The restart checks that the completed tutorial was stored, so the scenario stays closed.
    g.Restart();
    Assert.True(g.Active("Home/rightUI/Book"));
    Assert.False(g.Active("Scenario"));
  }

  [Fact]
  public void UnlockedChaptersReplayLockedOnesDoNot()
  {
    // At level 2 the chapter 2 label shows and chapter 3 is blank. Tapping chapter 5 opens
    // nothing, while chapter 1 replays and returns to Story without changing the level.
    using var g = new Game().Returning(("PrefsLevel", 2)).Start(4f);
    g.Tap("Home/rightUI/Story");
    g.Wait(1.5f);
    Assert.Equal("第2話", g.Label("SubUI/Screens/Story/2/Label"));
    Assert.Equal("", g.Label("SubUI/Screens/Story/3/Label"));
    g.Tap("SubUI/Screens/Story/5");
    g.Wait(1.5f);
    Assert.False(g.Active("Scenario"));
    g.Tap("SubUI/Screens/Story/1");
    g.Wait(1f);
    Assert.True(g.Active("Scenario/Chapter"));
    Assert.StartsWith("おばあちゃん、お店に", g.Label("Scenario/Chapter/talk"));
    g.Talks(6);
    Assert.False(g.Active("Scenario"));
    Assert.True(g.Active("SubUI/Screens/Story"));
    Assert.Equal(2, g.gm.getLevel());
  }
}
