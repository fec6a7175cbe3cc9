/*
 * Each test builds a fresh Play session with its own save folder, drives it with the same commands
 * a player would send, then checks the screen text, saved files or scene objects. Every test ends
 * with Clean, which fails if any callback logged an exception.
 */
using System.Linq;
using CI.QuickSave;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, where they take a path no job test takes.
/// </summary>
public class RuleTests
{
    [Fact]
    public void HighScoreKeptWhenNotBeaten()
    {
        var p = new Play();
        // Seeds the high score in this session's new save folder before the round starts.
        QuickSaveRaw.SaveString("HighScore.txt", "100");
        GameManager gm = p.Round();
        Play.Put("Target", 0, 3);
        p.Shoot(0, 3);
        // One hit scores 10, which stays below the seeded 100.
        p.Until(() => Play.Text("Score") == "10");
        gm.gameTime = 0;
        // With gameTime zeroed, both the shown and the saved high score are expected to stay at
        // 100.
        Assert.Contains("HighScore: 100", p.Do("wait 0.1", "show"));
        Assert.Equal("100", Play.Saved("HighScore.txt"));
        p.Clean();
    }

    [Fact]
    public void LoadsNextEmptyChamberAndShowsReloadIconAfterLastShot()
    {
        var p = new Play();
        p.Round();
        Revolver gun = Play.Get<Revolver>("Revolver");
        p.Shoot(0, 6);
        p.Shoot(0, 6);
        // After two shots the reload icon is not shown yet.
        Assert.DoesNotContain("ReloadIcon (", p.Do("show"));
        // After these gestures, only Shell2 is expected on screen and Shell0 and Shell1 are gone.
        p.Do("swipe 0 -6 -1 -6", "swipe 0 -6 0 -7", "tap 0 -6");
        string screen = p.Do("show");
        Assert.Contains("Shell2 (", screen);
        Assert.DoesNotContain("Shell0 (", screen);
        Assert.DoesNotContain("Shell1 (", screen);
        p.Do("swipe 0 -6 1 -6");
        p.Shoot(0, 6);
        // Shoot has been called three times, yet only one bullet counts as fired.
        Assert.Equal(1, gun.bulletsFired());
        Assert.Contains("ReloadIcon (", p.Do("show"));
        Assert.Contains("sound: fireLast", p.log.ToString());
        p.Clean();
    }

    [Fact]
    public void NothingAnswersWhileSafetyIsOn()
    {
        var p = new Play();
        // The gestures come after 1 second, inside the 3.1 seconds that Round waits out, while
        // safety is still on.
        p.Do("press PlayButton", "wait 1", "swipe 0 -6 0 -7", "swipe 0 -6 -1 -6");
        Revolver gun = Play.Get<Revolver>("Revolver");
        Assert.True(gun.safety);
        Assert.False(gun.isCocked());
        Assert.False(gun.isCartridgeOut());
        p.Clean();
    }

    [Fact]
    public void PlaceholdersSpawnAfterDelayAndGroupGoesWhenEmptyDroppingUnchosenCoin()
    {
        var p = new Play();
        p.Round();
        GameObject group = Object.Instantiate((GameObject)Resources.LoadAll("TargetGroups")[0]);
        p.Do("wait 0.05");
        Assert.Null(GameObject.Find("Coin"));
        // After 0.05 seconds the group still holds both of its children.
        Assert.Equal(2, group.transform.childCount);
        p.Do("wait 1");
        Assert.Null(GameObject.Find("Spawn"));
        Assert.Null(GameObject.Find("GroupA(Clone)"));
        // After one more second, the placeholders and the group are gone and three targets stand
        // without a parent.
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Target").Count(g => g.transform.parent == null));
        p.Clean();
    }

    [Fact]
    public void WeightedPickFollowsRatesAndFallsBackToFirstKind()
    {
        var p = new Play();
        p.Round();
        GameObject placeholder = ((GameObject)Resources.LoadAll("TargetGroups")[1]).transform.GetChild(2).gameObject;
        // The rates are set on the loaded asset itself, so each Instantiate copies the rates set
        // just before it.
        placeholder.GetComponent<TargetSpawn>().spawnRates = new[] { 0f, 0, 100, 0, 0 };
        Object.Instantiate(placeholder).transform.position = new Vector3(-2, 3, 0);
        placeholder.GetComponent<TargetSpawn>().spawnRates = new[] { 0f, 0, 0, 0, 0 };
        Object.Instantiate(placeholder).transform.position = new Vector3(2, 5, 0);
        p.Do("wait 0.5");
        Assert.NotNull(GameObject.Find("Metal(Clone)"));
        Assert.NotNull(GameObject.Find("Moving(Clone)"));
        p.Clean();
    }

    [Fact]
    public void OverlappingNewTargetsGo()
    {
        var p = new Play();
        p.Round();
        Play.Put("Target", 0, 3);
        Play.Put("Tiny", 0.3f, 3.2f);
        Play.Put("Target", 2, 5);
        p.Do("wait 0.5");
        Assert.Null(GameObject.Find("Tiny(Clone)"));
        // Only one object tagged Target is expected to remain of the three placed.
        Assert.Single(GameObject.FindGameObjectsWithTag("Target"));
        p.Clean();
    }
}
