/*
 * Drives the game through the Play helper with scripted player input: each test builds a fresh
 * Play and feeds it commands such as press, tap, swipe, wait and show. It then checks the screen
 * text that show returns, the growing log of sounds, particles and ads, the saved files, and
 * fields of live objects. Several tests set fields directly, such as gameTime = 0 to end a round
 * or explosiveBulletChance to fix chance, so that a case is reached without waiting or luck. Most
 * tests end with Clean. Clock turns the on-screen timer into seconds so that elapsed time can be
 * compared.
 */
using System;
using System.Linq;
using CI.QuickSave;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of the game, as a player sees it.
/// </summary>
public class JobTests
{
    [Fact]
    public void FirstStartShowsMenuTutorialMarkerAndSeedsHighScore()
    {
        var p = new Play();
        string screen = p.Do("show");
        Assert.Contains("PlayButton: Play", screen);
        Assert.Contains("TutorialMarker (", screen);
        Assert.Equal("0", Play.Saved("HighScore.txt"));
        // Building a second Play on the first one's persistent data path stands for a later start;
        // after it the tutorial marker is no longer on screen.
        new Play(Application.persistentDataPath);
        Assert.DoesNotContain("TutorialMarker (", p.Do("show"));
        p.Clean();
    }

    [Fact]
    public void TimedRoundCountsDownSpawnsGroupsAndEndsWithScores()
    {
        var p = new Play();
        Assert.Contains("Digit3: 3", p.Do("press PlayButton", "wait 0.1", "show"));
        Assert.True(GameObject.Find("Digit3").transform.localScale.x > 0.9f);
        Assert.Contains("Digit2: 2", p.Do("wait 1", "show"));
        Assert.Contains("Digit1: 1", p.Do("wait 1", "show"));
        p.Do("wait 1");
        // About three seconds in, exactly one of the two groups exists; the XOR fails if neither
        // or both have spawned, and the missing one is the group still to come.
        GameObject first = GameObject.Find("GroupA(Clone)"), next = GameObject.Find("GroupB(Clone)");
        Assert.True(first != null ^ next != null);
        string nextName = first != null ? "GroupB(Clone)" : "GroupA(Clone)";
        // The first group's delayNextGroupBy decides when the next group appears: 0.2 s short of
        // it there is none, and the last 0.2 s brings it, while the timer must drop by 0.1 to 0.3
        // s, so the round clock keeps running meanwhile.
        float delay = (first ?? next).GetComponent<TargetGroup>().delayNextGroupBy;
        // Invariant keeps the decimal point a dot in any culture; a delay of 2 gives "wait 1.8".
        p.Do(FormattableString.Invariant($"wait {delay - 0.2f}"));
        Assert.Null(GameObject.Find(nextName));
        float clock = Clock();
        p.Do("wait 0.2");
        Assert.NotNull(GameObject.Find(nextName));
        Assert.InRange(clock - Clock(), 0.1f, 0.3f);
        // Thirty more seconds end a round with no hits, so every score, the accuracy and the saved
        // coins are all zero.
        string end = p.Do("wait 30", "show");
        Assert.Contains("FinalScore: 0", end);
        Assert.Contains("HighScore: 0", end);
        Assert.Contains("TargetsHit: 0", end);
        Assert.Contains("Accuracy: 0%", end);
        Assert.Equal("0", Play.Saved("Coins.txt"));
        p.Clean();
    }

    [Fact]
    public void RevolverCocksFiresOpensDumpsLoadsAndCloses()
    {
        var p = new Play();
        // With spawnTargets off, no groups appear while the gun is worked.
        Play.Get<GameManager>("GameManager").spawnTargets = false;
        p.Do("press PlayButton");
        Revolver gun = Play.Get<Revolver>("Revolver");
        // The gun starts at y -10 and, after the 3.1 s countdown, sits at -6; a downward swipe
        // from (0,-6) to (0,-7) then cocks the hammer.
        Assert.Equal(-10, gun.transform.position.y);
        p.Do("wait 3.1", "swipe 0 -6 0 -7");
        Assert.Equal(-6, gun.transform.position.y, 2);
        Assert.Contains("HammerBack (", p.Do("show"));
        // A tap high on the screen fires: a bullet clone appears and the gun briefly grows past
        // scale 1.05.
        p.Do("tap 0 6");
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
        Assert.True(gun.transform.localScale.x > 1.05f);
        string screen = p.Do("wait 0.2", "show");
        Assert.Contains("HammerNorm (", screen);
        Assert.Contains("FallingShell0 (", screen);
        // After one shot the cartridge has turned to between 290 and 310 degrees.
        Assert.InRange(GameObject.Find("Cartridge").transform.rotation.eulerAngles.z, 290, 310);
        foreach (string line in new[] { "sound: hammerCock", "particles: MuzzleFlash", "particles: HammerSparks", "sound: fire", "sound: hammerClickIn" })
            Assert.Contains(line, p.log.ToString());
        // A swipe left opens the cartridge, and a swipe down while it is open drops the shells and
        // removes the fallen shell from the screen.
        p.Do("swipe 0 -6 -1 -6");
        Assert.True(gun.isCartridgeOut());
        p.Do("swipe 0 -6 0 -7");
        Assert.Contains("sound: shellsFalling", p.log.ToString());
        Assert.DoesNotContain("Shell0 (", p.Do("show"));
        // Two taps on the gun load two rounds; splitting the log at shellsFalling checks that
        // bulletIn is logged after the dump.
        p.Do("tap 0 -6", "tap 0 -6");
        Assert.Equal(2, gun.bulletsLoaded());
        Assert.Contains("sound: bulletIn", p.log.ToString().Split("shellsFalling")[1]);
        p.Do("swipe 0 -6 1 -6");
        Assert.False(gun.isCartridgeOut());
        // Opening again, dumping with a four-point swipe that repeats its last point and loading
        // once leaves 1 loaded, so the dump emptied the two rounds loaded before.
        p.Do("swipe 0 -6 -1 -6", "swipe 0 -6 0 -6.5 0 -7 0 -7", "tap 0 -6");
        Assert.Equal(1, gun.bulletsLoaded());

        gun.explosiveBulletChance = 50;
        // Each reload closes the still-open cartridge, opens it, dumps the shells and taps six
        // times, then returns the log after the last dump; the first result is dropped, and the
        // next two must differ, so which rounds are explosive varies between reloads.
        Func<string> reload = () =>
        {
            p.Do("swipe 0 -6 1 -6", "swipe 0 -6 -1 -6", "swipe 0 -6 0 -7", "tap 0 -6", "tap 0 -6", "tap 0 -6", "tap 0 -6", "tap 0 -6", "tap 0 -6");
            return p.log.ToString().Split("shellsFalling").Last();
        };
        reload();
        Assert.NotEqual(reload(), reload());
        p.Clean();
    }

    [Fact]
    public void HitBreaksTargetWithScoreBonusPopUpAndMissesCount()
    {
        var p = new Play();
        // Round gives the running GameManager; hitting the target at (0,3) breaks it for 10
        // points, makes the timer text swell above 1.1 and shows a +1 pop-up.
        GameManager gm = p.Round();
        Play.Put("Target", 0, 3);
        p.Shoot(0, 3);
        p.Until(() => GameObject.Find("Target(Clone)") == null);
        Assert.Equal("10", Play.Text("Score"));
        Assert.True(Play.Get<RectTransform>("Timer").localScale.y > 1.1f);
        Assert.Equal("+1", Play.Text("PopUp(Clone)"));
        Assert.Contains("particles: Shatter(Clone)", p.log.ToString());
        Assert.Contains("sound: break", p.log.ToString());
        // A target that is left alone is gone within 3.5 s.
        Play.Put("Target", 2, 5);
        p.Do("wait 3.5");
        Assert.Null(GameObject.Find("Target(Clone)"));
        // This shot at (-3,6) hits nothing, so the round has 1 hit in 2 shots: 50% accuracy, and
        // the 10 points become the saved high score.
        p.Shoot(-3, 6);
        p.Do("wait 1.1");
        gm.gameTime = 0;
        string end = p.Do("wait 0.1", "show");
        Assert.Contains("TargetsHit: 1", end);
        Assert.Contains("Accuracy: 50%", end);
        Assert.Contains("HighScore: 10", end);
        Assert.Equal("10", Play.Saved("HighScore.txt"));
        p.Clean();
    }

    [Fact]
    public void TargetKindsMetalShieldedMovingBouncingTiny()
    {
        var p = new Play();
        p.Round();
        Target metal = Play.Put("Metal", 0, 3).GetComponent<Target>();
        string[] looks = { "metalCracked", "metalDented" };
        // Metal takes three shots: the first leaves hits at 2, the dented sprite and metalHit1,
        // the second leaves hits at 1, the cracked sprite and metalHit2, and the third breaks it.
        for (int hits = 2; hits > 0; hits--)
        {
            p.Shoot(0, 3);
            p.Until(() => metal.hits == hits);
            p.Do("wait 0.05");
            Assert.Equal(looks[hits - 1], metal.GetComponent<SpriteRenderer>().sprite.name);
            Assert.Contains("sound: metalHit" + (3 - hits), p.log.ToString());
        }
        p.Shoot(0, 3);
        p.Until(() => GameObject.Find("Metal(Clone)") == null);
        Play.Put("Tiny", 0, 3);
        p.Shoot(0, 3);
        p.Until(() => GameObject.Find("Tiny(Clone)") == null);
        // Metal and Tiny together bring the score to 55.
        Assert.Equal("55", Play.Text("Score"));

        Transform moving = Play.Put("Moving", -2, 5).transform, bouncing = Play.Put("Bouncing", 2, 6).transform;
        Transform shielded = Play.Put("Shielded", 0, 3).transform;
        p.Do("wait 0.1");
        float turn = shielded.rotation.eulerAngles.z;
        float right = 0, left = 0;
        // 90 steps of 0.0167 s make about 1.5 s at roughly 60 frames a second, long enough to see
        // the bouncing target's velocity pass 1 both ways and the moving one travel from x -2 past
        // -0.5.
        for (int i = 0; i < 90; i++)
        {
            p.Do("wait 0.0167");
            right = Math.Max(right, bouncing.GetComponent<Rigidbody2D>().velocity.x);
            left = Math.Min(left, bouncing.GetComponent<Rigidbody2D>().velocity.x);
        }
        Assert.True(moving.position.x > -0.5f);
        Assert.True(right > 1 && left < -1);
        Assert.NotEqual(turn, shielded.rotation.eulerAngles.z);
        // With turning stopped and the target faced to 180 degrees, the shot logs shieldHit and
        // sparks, the target survives and the score stays 55.
        shielded.GetComponent<ShieldedTarget>().setRotate(false);
        shielded.rotation = Quaternion.Euler(0, 0, 180);
        p.Shoot(0, 3);
        p.Until(() => p.log.ToString().Contains("sound: shieldHit"));
        Assert.Contains("particles: ShieldSparks", p.log.ToString());
        p.Do("wait 0.3");
        Assert.NotNull(GameObject.Find("Shielded(Clone)"));
        Assert.Equal("55", Play.Text("Score"));
        p.Clean();
    }

    [Fact]
    public void ExplosiveRoundExplodesShakesCameraAndBreaksTargetsInReach()
    {
        var p = new Play();
        p.Round();
        // With the chance at 100, opening, dumping, loading one round and closing leaves an
        // explosive round, which logs bulletExpIn and a SmallPoof.
        Play.Get<Revolver>("Revolver").explosiveBulletChance = 100;
        p.Do("swipe 0 -6 -1 -6", "swipe 0 -6 0 -7", "tap 0 -6", "swipe 0 -6 1 -6");
        Assert.Contains("sound: bulletExpIn", p.log.ToString());
        Assert.Contains("particles: SmallPoof(Clone)", p.log.ToString());
        Play.Put("Target", 0, 3);
        // This target is about 1.58 away from (0,3), √(1.5² + 0.5²), and both targets break, so
        // the score is 20.
        Play.Put("Target", 1.5f, 3.5f);
        Vector3 still = Camera.main.transform.position;
        p.Shoot(0, 3);
        p.Until(() => GameObject.Find("Explosion(Clone)") != null);
        p.Do("wait 0.1");
        Assert.NotEqual(still, Camera.main.transform.position);
        Assert.True(GameObject.Find("Explosion(Clone)").transform.localScale.x > 3);
        Assert.Null(GameObject.Find("Target(Clone)"));
        Assert.Equal("20", Play.Text("Score"));
        p.Do("wait 0.5");
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        // Half a second later the explosion is gone and the camera is back exactly where it stood
        // before the shake.
        Assert.Equal(still, Camera.main.transform.position);
        Assert.Contains("sound: explosion", p.log.ToString());
        Assert.Contains("particles: ExplosionParticles", p.log.ToString());
        p.Clean();
    }

    [Fact]
    public void CoinHitFallsCountsOnceAndIsSavedForNextRound()
    {
        var p = new Play();
        GameManager gm = p.Round();
        GameObject group = UnityEngine.Object.Instantiate((GameObject)Resources.LoadAll("TargetGroups")[0]);
        group.GetComponent<TargetGroup>().spawnCoin = true;
        Transform coin = group.GetComponent<TargetGroup>().coin.transform;
        // The shot at (0,7) hits the group's coin: one coin is counted and its lifetime is 14.
        p.Shoot(0, 7);
        p.Until(() => Play.Text("Coins") == "$1");
        Assert.Contains("sound: coin", p.log.ToString());
        Assert.Equal(14, coin.GetComponent<Target>().lifetime);
        p.Do("wait 1.5");
        // After 1.5 s the coin has fallen to between 5.3 and 6.7, and a bullet placed on it then
        // does not count it a second time.
        Assert.InRange(coin.position.y, 5.3f, 6.7f);
        Play.Put("Bullet", coin.position.x, coin.position.y);
        p.Do("wait 0.1");
        Assert.Equal("$1", Play.Text("Coins"));
        gm.gameTime = 0;
        p.Do("wait 0.1");
        Assert.Equal("1", Play.Saved("Coins.txt"));
        // The saved coin count survives going to the menu and starting a new round.
        p.Do("press MenuButton", "press PlayButton");
        Assert.Equal("$1", Play.Text("Coins"));
        p.Clean();
    }

    [Fact]
    public void IceWaveFreezesTargetsInReachWithRedPenalty()
    {
        var p = new Play();
        p.Round();
        Play.Put("Ice", 0, 3);
        // Measured from the ice at (0,3), Target is about 1.87 away, Shielded about 2.24 and Tiny
        // about 5.30; the first two are frozen, and Tiny keeps lifetime 3 while Target's becomes
        // 6.
        GameObject near = Play.Put("Target", 1.8f, 3.5f), shielded = Play.Put("Shielded", -2, 4), far = Play.Put("Tiny", 3.5f, 7);
        p.Shoot(0, 3);
        p.Until(() => GameObject.Find("Ice(Clone)") == null);
        Assert.Contains("activated", p.log.ToString());
        // The ice costs a point, shown as a red -1 pop-up.
        Assert.Equal("-1", Play.Text("PopUp(Clone)"));
        Assert.Equal(Color.red, Play.Get<UnityEngine.UI.Text>("PopUp(Clone)").color);
        p.Do("wait 0.2");
        Assert.Equal("IceOverlay(Clone)", near.transform.GetChild(0).name);
        Assert.Equal(6, near.GetComponent<Target>().lifetime);
        Assert.Equal(3, far.GetComponent<Target>().lifetime);
        float turn = shielded.transform.rotation.eulerAngles.z;
        p.Do("wait 0.5");
        Assert.Equal(turn, shielded.transform.rotation.eulerAngles.z);
        Assert.Null(GameObject.Find("IceWave"));
        Assert.Contains("destroying", p.log.ToString());
        p.Clean();
    }

    [Fact]
    public void KnifeFliesAtNextTouchAboveTheLineAndBreaksTargets()
    {
        var p = new Play();
        p.Round();
        Transform knife = Play.Put("Knife", -3, 0).transform;
        Play.Put("Target", 0, 4);
        // A tap at the gun's height leaves the knife in place; only the tap at (0,4) sends it.
        p.Do("tap 0 -6", "wait 0.1");
        Assert.Equal(new Vector3(-3, 0, 0), knife.position);
        p.Do("tap 0 4");
        p.Until(() => GameObject.Find("Target(Clone)") == null);
        // The range holds 323.13 degrees, the turn that points a transform's up from (-3,0) toward
        // (0,4): atan2(4,3) is 53.13 degrees from x, so up needs -36.87.
        Assert.InRange(knife.rotation.eulerAngles.z, 320, 326);
        Assert.Equal("10", Play.Text("Score"));
        p.Do("wait 1.5");
        Assert.Null(GameObject.Find("Knife(Clone)"));
        p.Clean();
    }

    [Fact]
    public void TutorialLeadsThroughTargetsThenStartsRound()
    {
        var p = new Play();
        string screen = p.Do("press TutorialButton", "wait 0.1", "show");
        foreach (string shown in new[] { "TwoThumbs (", "HammerHint (", "TutorialTarget0 (" }) Assert.Contains(shown, screen);
        Assert.DoesNotContain("TutorialTarget1 (", screen);
        float hintY = GameObject.Find("HammerHint").transform.position.y;
        // With no show command Do returns an empty string; the hammer hint has moved down within
        // 0.2 s.
        Assert.True(p.Do("wait 0.2").Length == 0 && GameObject.Find("HammerHint").transform.position.y < hintY);
        float[] x = { 0, -2, 2 }, y = { 4, 3, 5 };
        // For each of the three tutorial targets, cocking shows that step's fire hint and a tap on
        // the target's spot breaks it; after the last one the countdown starts and the tutorial is
        // gone.
        for (int i = 0; i < 3; i++)
        {
            Assert.Contains("FireHint" + i + " (", p.Do("swipe 0 -6 0 -7", "wait 0.05", "show"));
            p.Do(FormattableString.Invariant($"tap {x[i]} {y[i]}"));
            p.Until(() => GameObject.Find("TutorialTarget" + i) == null);
        }
        Assert.Contains("Digit3: 3", p.Do("wait 0.05", "show"));
        Assert.Null(GameObject.Find("Tutorial"));
        p.Clean();
    }

    [Fact]
    public void PauseResumeSoundMenuAndRetry()
    {
        var p = new Play();
        GameManager gm = p.Round();
        Transform moving = Play.Put("Moving", -2, 5).transform;
        Assert.Contains("ResumeButton: Resume", p.Do("wait 0.1", "press PauseButton", "show"));
        float clock = Clock(), x = moving.position.x;
        // While paused, a second of waiting and a cocking swipe change nothing: the clock, the
        // moving target and the hammer all stay as they were.
        p.Do("wait 1", "swipe 0 -6 0 -7");
        Assert.Equal(clock, Clock());
        Assert.Equal(x, moving.position.x);
        Assert.False(Play.Get<Revolver>("Revolver").isCocked());
        Assert.DoesNotContain("ResumeButton", p.Do("press ResumeButton", "wait 0.5", "show"));
        // After Resume, the clock runs down and the target moves again.
        Assert.True(Clock() < clock && moving.position.x > x);
        string screen = p.Do("press SoundButton", "show");
        Assert.Contains("SoundOff (", screen);
        Assert.DoesNotContain("SoundOn (", screen);
        // Only log text written after sound is turned off is checked: cocking still works but logs
        // no sound line.
        int heard = p.log.ToString().Length;
        p.Do("swipe 0 -6 0 -7");
        Assert.True(Play.Get<Revolver>("Revolver").isCocked());
        Assert.DoesNotContain("sound:", p.log.ToString().Substring(heard));
        // Ending the round and pressing Retry restarts the countdown; ending it again and pressing
        // Menu returns to the Play button.
        gm.gameTime = 0;
        Assert.Contains("Digit3: 3", p.Do("wait 0.1", "press RetryButton", "wait 0.1", "show"));
        p.Do("wait 3");
        gm.gameTime = 0;
        Assert.Contains("PlayButton: Play", p.Do("wait 0.1", "press MenuButton", "show"));
        p.Clean();
    }

    [Fact]
    public void SpeedloaderReloadsOnceAndStepsAsideWhileOpen()
    {
        var p = new Play();
        p.Round();
        Revolver gun = Play.Get<Revolver>("Revolver");
        p.Shoot(0, 6);
        p.Shoot(0, 6);
        p.Do("swipe 0 -6 -1 -6", "wait 0.5", "press Speedloader");
        Assert.InRange(GameObject.Find("Speedloader").transform.position.x, 1.4f, 1.6f);
        Assert.Contains("nothing to press: Speedloader", p.log.ToString());
        p.Do("swipe 0 -6 1 -6", "wait 0.5", "press Speedloader");
        Assert.Equal(6, gun.bulletsLoaded());
        Assert.Equal(0, gun.bulletsFired());
        Assert.False(gun.isCartridgeOut());
        p.Do("wait 0.05", "press Speedloader");
        Assert.Null(GameObject.Find("Speedloader"));
        Assert.Contains("nothing to press: Speedloader", p.log.ToString().Split("bulletIn").Last());
        p.Clean();
    }

    [Fact]
    public void VideoAdAfterEverySecondGame()
    {
        var p = new Play();
        for (int game = 1; game <= 4; game++)
        {
            p.Round().gameTime = 0;
            p.Do("wait 0.1", "press MenuButton");
            // Integer division gives the expected count of logged ads after games 1 to 4: 0, 1, 1
            // and 2; splitting on "ad: video" yields one more piece than there are matches.
            Assert.Equal(game / 2, p.log.ToString().Split("ad: video").Length - 1);
        }
        // With gamesBetweenAds at 0, a fifth game still ends on its score screen and the ad count
        // stays at 2.
        Play.Get<GameManager>("GameManager").gamesBetweenAds = 0;
        p.Round().gameTime = 0;
        Assert.Contains("FinalScore: 0", p.Do("wait 0.1", "show"));
        Assert.Equal(2, p.log.ToString().Split("ad: video").Length - 1);
        p.Clean();
    }

    [Fact]
    public void ResetSceneZeroesSavedHighScoreAndCoins()
    {
        // Only the Play constructor is needed here; the test loads the reset scene itself, runs
        // one frame and then reads the files directly.
        new Play();
        QuickSaveRaw.SaveString("HighScore.txt", "42");
        QuickSaveRaw.SaveString("Coins.txt", "7");
        Engine.Load(GameScene.ResetScene());
        Engine.Frame();
        Assert.Equal("0", QuickSaveRaw.LoadString("HighScore.txt"));
        Assert.Equal("0", QuickSaveRaw.LoadString("Coins.txt"));
    }

    [Fact]
    public void EffectsGrowRiseShrinkDriftFallAndHoldUpright()
    {
        var p = new Play();
        Transform menu = GameObject.Find("MainMenuUI").transform;
        // The menu scales in, below 0.9 at first and full size after 0.3 s; after Round, no
        // countdown digit remains.
        Assert.InRange(menu.localScale.x, 0.1f, 0.9f);
        p.Do("wait 0.3");
        Assert.InRange(menu.localScale.x, 0.99f, 1.01f);
        GameManager gm = p.Round();
        Assert.Null(GameObject.Find("Digit3"));
        Play.Put("Target", 0, 3);
        p.Shoot(0, 3);
        p.Until(() => GameObject.Find("PopUp(Clone)") != null);
        Transform popUp = GameObject.Find("PopUp(Clone)").transform;
        p.Do("wait 0.2");
        // The pop-up rises from the target's height of 3 to between 3.5 and 3.7 in 0.2 s and is
        // gone 1.2 s after it appeared.
        Assert.InRange(popUp.position.y, 3.5f, 3.7f);
        p.Do("wait 1");
        Assert.Null(GameObject.Find("PopUp(Clone)"));
        p.Do("swipe 0 -6 -1 -6", "swipe 0 -6 0 -7");
        Transform shell = GameObject.Find("FallingShell(Clone)").transform;
        float shellY = shell.position.y;
        p.Do("wait 0.2");
        // A dumped shell falls more than 0.5 in 0.2 s.
        Assert.True(shell.position.y < shellY - 0.5f);
        GameObject overlay = Play.Put("IceOverlay", 0, 0);
        Transform turning = Play.Put("Shielded", 2, 5).transform;
        // An overlay parented to a turning shielded target stays at 0 degrees while its parent
        // turns.
        overlay.transform.parent = turning;
        p.Do("wait 0.3");
        Assert.NotEqual(0, turning.rotation.eulerAngles.z);
        Assert.Equal(0, overlay.transform.rotation.eulerAngles.z);
        gm.gameTime = 0;
        p.Do("wait 0.1");
        RectTransform gameOver = Play.Get<RectTransform>("GameOverUI");
        // The game-over panel starts below -5 and slides up to between -0.5 and 0 within a second;
        // after a retry and a second ending, it starts low again.
        Assert.True(gameOver.anchoredPosition.y < -5);
        p.Do("wait 1");
        Assert.InRange(gameOver.anchoredPosition.y, -0.5f, 0);
        p.Do("press RetryButton", "wait 3.1");
        gm.gameTime = 0;
        p.Do("wait 0.1");
        Assert.True(gameOver.anchoredPosition.y < -5);
        p.Clean();
    }

    [Fact]
    public void SpinHandleGrabsWithinReachAndCircleMarkerTracksCircles()
    {
        var p = new Play();
        // A swipe starting at (1,1) is too far from the handle to grab it; one along y 3.5 grabs
        // it, logs the hinge velocity and spins it faster than 10.
        p.Do("wait 0.5", "swipe 1 1 1 0");
        Assert.DoesNotContain("hinge velocity", p.log.ToString());
        p.Do("swipe 1 3.5 2 3.5");
        Assert.Contains("hinge velocity", p.log.ToString());
        Assert.True(Play.Get<Rigidbody2D>("Handle").velocity.x > 10);

        DetectCircleGesture marker = Play.Get<DetectCircleGesture>("CircleMarker");
        // Sixteen points at 72-degree steps on a unit circle: every five points close a loop, so
        // the swipe goes round three times and one step more, centred at the origin.
        var circle = Enumerable.Range(0, 16).Select(i => Quaternion.Euler(0, 0, 72 * i) * new Vector3(1, 0, 0));
        p.Do("swipe" + string.Concat(circle.Select(v => FormattableString.Invariant($" {v.x} {v.y}"))));
        Assert.True(marker.isCircleGesture());
        Assert.Equal(Color.green, marker.GetComponent<SpriteRenderer>().color);
        Assert.InRange(marker.transform.position.x, -0.3f, 0.3f);
        // A straight swipe is not a circle and turns the marker red.
        p.Do("swipe -3 -6 -2 -6 -1 -6 0 -6 1 -6 2 -6 3 -6");
        Assert.False(marker.isCircleGesture());
        Assert.Equal(Color.red, marker.GetComponent<SpriteRenderer>().color);
        p.Clean();
    }

    /// <summary>
    /// Whole seconds from Timer plus the MsTimer text after its first character, read as tenths;
    /// for example, Timer 12 and a remaining MsTimer digit of 7 give 12.7.
    /// </summary>
    static float Clock() => int.Parse(Play.Text("Timer")) + int.Parse(Play.Text("MsTimer").Substring(1)) / 10f;
}
