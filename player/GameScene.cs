/*
 * Builds the game scene in code, in three stages. First the prefabs are created and recorded by
 * name in prefabs. Next the two target groups are built, and each spawn looks up its target kinds
 * by name in that dictionary. Last come the camera, the manager, the revolver, the UI and the
 * tutorial, which are wired to GameManager fields. Build returns only the twelve root objects, so
 * prefabs and groups stay out of the scene and are reached through prefabs or Resources. Every
 * kind a spawn names must already be registered before the Spawn calls run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, as the editor would have saved it: the objects, their
/// components and wired fields, with blank named placeholders for art and sound.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// The prefabs by name; they are never in the scene themselves.
    /// </summary>
    public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    /// <summary>
    /// Loads the game scene and runs its first frame.
    /// </summary>
    public static void Load()
    {
        // Engine.Load clears the old scene, resets time, touches and the random seed, and sends
        // Awake and OnEnable to the active roots; the Frame that follows runs Start, a physics
        // step and Update once.
        Engine.Load(Build());
        Engine.Frame();
    }

    /// <summary>
    /// Builds a scene of one root object whose ResetScoreAndCoins component does the work; the host
    /// loads it for the "reset" argument instead of Build's scene.
    /// </summary>
    public static GameObject ResetScene()
    {
        GameObject reset = new GameObject("ResetScore");
        reset.AddComponent<ResetScoreAndCoins>();
        return reset;
    }

    static GameObject[] Build()
    {
        // Prefab overwrites entries by name, so clearing removes only entries that a new Build
        // would not recreate.
        prefabs.Clear();
        // Shatter and PopUp come first because NewTarget gives every target references to both.
        GameObject shatter = Prefab(Make("Shatter"));
        shatter.AddComponent<ParticleSystem>();
        GameObject popUp = Prefab(Make("PopUp", ui: true));
        PopUp pop = popUp.AddComponent<PopUp>();
        pop.text = popUp.AddComponent<Text>();
        ShrinkDestroy popShrink = popUp.AddComponent<ShrinkDestroy>();
        popShrink.lifetime = 0.6f;
        popShrink.sizeLerp = 0.2f;

        // A target without a parent is registered as a prefab under its own name. With a parent
        // (Shield, Coin, tutorial targets) it becomes a child and is reached only through that
        // parent. Body gives each target the "Target" tag and a 0.5 radius.
        Target NewTarget(string name, GameObject parent = null, float x = 0, float y = 0, int hits = 1, float points = 10, float bonus = 1)
        {
            Target t = Body(name, parent, x, y, "Target", 0.5f).AddComponent<Target>();
            t.hits = hits;
            t.points = points;
            t.bonusTime = bonus;
            t.popUpPrefab = popUp;
            t.psPrefab = shatter;
            t.breakClip = Clip("break");
            if (parent == null) Prefab(t.gameObject);
            return t;
        }

        NewTarget("Target");
        // The 0.5 scale also halves the hit circle, because the collider's size is radius times
        // lossyScale: 0.5 × 0.5 = 0.25 units.
        NewTarget("Tiny", points: 25, bonus: 2).transform.localScale = Vector3.one * 0.5f;
        NewTarget("Moving", points: 15).gameObject.AddComponent<MovingTarget>().velocity = 1.5f;
        Bounce bounce = NewTarget("Bouncing", points: 15).gameObject.AddComponent<Bounce>();
        bounce.startSpeed = 1.5f;
        MetalTarget metal = NewTarget("Metal", hits: 3, points: 30, bonus: 2).gameObject.AddComponent<MetalTarget>();
        metal.damagedSprite1 = Art("metalDented");
        metal.damagedSprite2 = Art("metalCracked");
        metal.damagedClip1 = Clip("metalHit1");
        metal.damagedClip2 = Clip("metalHit2");
        Target shielded = NewTarget("Shielded", points: 20, bonus: 2);
        shielded.gameObject.AddComponent<ShieldedTarget>().rotationSpeed = 90;
        // Positional arguments: x 0, y 0.85 above the Shielded centre, 1000 hits, 0 points, 0
        // bonus. It is a child, so it travels inside the Shielded prefab rather than being its own
        // kind.
        Target shieldTarget = NewTarget("Shield", shielded.gameObject, 0, 0.85f, 1000, 0, 0);
        // Shrinks the shield's circle from the 0.5 that Body set.
        shieldTarget.GetComponent<Collider2D>().radius = 0.3f;
        Shield shield = shieldTarget.gameObject.AddComponent<Shield>();
        shield.ps = Make("ShieldSparks", shieldTarget.gameObject);
        shield.ps.AddComponent<ParticleSystem>();
        shield.hitClip = Clip("shieldHit");
        GameObject iceOverlay = Prefab(Sprite("IceOverlay"));
        iceOverlay.AddComponent<LockRotation>();
        // Bonus -1 is the only negative bonus given to any kind.
        Target ice = NewTarget("Ice", points: 20, bonus: -1);
        IceWave wave = Make("IceWave", ice.gameObject).AddComponent<IceWave>();
        wave.iceOverlayPrefab = iceOverlay;
        wave.overlayYOffset = 0.3f;
        // As a trigger, an overlap with this zone sends OnTriggerEnter2D rather than
        // OnCollisionEnter2D. The stub only reports a pair when at least one side has a
        // Rigidbody2D.
        Collider2D waveZone = wave.gameObject.AddComponent<Collider2D>();
        waveZone.isTrigger = true;
        waveZone.radius = 1.5f;
        Make("IceBurst", wave.gameObject).AddComponent<ParticleSystem>();
        // The flag and the event go together; activate on the child IceWave is the only listener.
        ice.specialDestroyBehavior = true;
        ice.destroyBehavior = new UnityEvent();
        ice.destroyBehavior.AddListener(wave.activate);
        // Body's false makes the knife non-kinematic, but Body also sets gravityScale 0, so
        // gravity adds nothing to it. It is spawned only by GroupB's fourth spawn.
        Knife knife = Prefab(Body("Knife", null, 0, 0, "Knife", 0.3f, false)).AddComponent<Knife>();
        knife.velocity = 12;
        knife.lifetime = 1.5f;

        // Built before ExpBullet, which stores it as explosionPrefab.
        GameObject explosion = Prefab(Body("Explosion", null, 0, 0, "Explosion", 0.5f));
        explosion.AddComponent<Explosion>().expClip = Clip("explosion");
        Make("ExplosionParticles", explosion).AddComponent<ParticleSystem>();
        GameObject bullet = Prefab(Body("Bullet", null, 0, 0, "Bullet", 0.1f, false));
        Bullet shot = bullet.AddComponent<Bullet>();
        shot.velocity = 20;
        shot.lifetime = 1;
        // Same Bullet settings as the plain bullet (velocity 20, lifetime 1), plus
        // ExplosiveBullet.
        GameObject expBullet = Prefab(Body("ExpBullet", null, 0, 0, "ExpBullet", 0.1f, false));
        shot = expBullet.AddComponent<Bullet>();
        shot.velocity = 20;
        shot.lifetime = 1;
        ExplosiveBullet boom = expBullet.AddComponent<ExplosiveBullet>();
        boom.explosionPrefab = explosion;
        GameObject fallingShell = Prefab(Sprite("FallingShell"));
        // Unlike Body, nothing sets gravityScale here, so the shell keeps the default 1 and falls
        // under Physics2D.gravity.
        fallingShell.AddComponent<Rigidbody2D>();
        FallingShell fall = fallingShell.AddComponent<FallingShell>();
        fall.minVelocity = 2;
        fall.maxVelocity = 4;
        fall.maxHorizontalVelocity = 1;
        GameObject smallPoof = Prefab(Make("SmallPoof"));
        smallPoof.AddComponent<ParticleSystem>();

        // Each group holds a TargetGroup and a child Coin at (coinX, coinY) with 3 hits and a 4 s
        // lifetime. The group is never a root or a prefab.
        GameObject Group(string name, float delay, float coinX, float coinY)
        {
            GameObject g = Make(name);
            TargetGroup group = g.AddComponent<TargetGroup>();
            group.delayNextGroupBy = delay;
            Target coin = NewTarget("Coin", g, coinX, coinY, 3, 0, 0);
            coin.lifetime = 4;
            coin.playBreakSound = false;
            Coin money = coin.gameObject.AddComponent<Coin>();
            money.collectClip = Clip("coin");
            money.gravityScale = 0.5f;
            group.coin = coin.gameObject;
            return g;
        }

        // Each kind is resolved through prefabs, so a name not registered above throws
        // KeyNotFoundException. Rates pair with kinds by index: in GroupA's first spawn, Target
        // gets 50, and Tiny and Moving get 25 each.
        void Spawn(GameObject group, float x, float y, float delay, string[] kinds, float[] rates)
        {
            TargetSpawn spawn = Sprite("Spawn", group, x, y).AddComponent<TargetSpawn>();
            spawn.spawnDelay = delay;
            spawn.spawnRates = rates;
            spawn.targetTypes = System.Array.ConvertAll(kinds, k => prefabs[k]);
        }

        GameObject groupA = Group("GroupA", 3, 0, 7);
        Spawn(groupA, -2, 5, 0, new[] { "Target", "Tiny", "Moving" }, new[] { 50f, 25, 25 });
        Spawn(groupA, 2, 5, 0.5f, new[] { "Metal", "Shielded", "Bouncing" }, new[] { 40f, 30, 30 });
        Spawn(groupA, 0, 2, 1, new[] { "Ice", "Target" }, new[] { 50f, 50 });
        GameObject groupB = Group("GroupB", 2.5f, -1, 7);
        Spawn(groupB, -2.5f, 2.5f, 0, new[] { "Tiny", "Target" }, new[] { 50f, 50 });
        Spawn(groupB, 2.5f, 3, 0.3f, new[] { "Moving", "Bouncing", "Metal", "Shielded", "Ice" }, new[] { 20f, 20, 20, 20, 20 });
        Spawn(groupB, 0, 5.5f, 0.6f, new[] { "Target", "Moving" }, new[] { 70f, 30 });
        Spawn(groupB, -3.5f, 0.5f, 0.6f, new[] { "Knife" }, new[] { 100f });
        // The groups are reachable only through this registration, via
        // Resources.LoadAll("TargetGroups"), because Build does not return them as roots.
        Resources.Register("TargetGroups", groupA, groupB);

        // The MainCamera tag is what lets Camera.main find this object.
        GameObject camera = Make("Main Camera", null, 0, 0, "MainCamera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        // Size 8 makes the view 16 units tall, or 120 pixels per unit on the stub's 1920-pixel
        // screen. A point at (2, 5) maps to screen (780, 1560). Commands.Show lists sprites within
        // 8 units vertically and 4.5 units horizontally of the camera.
        camera.AddComponent<Camera>().orthographicSize = 8;
        camera.AddComponent<CameraShake>().shakeMagnitude = 0.2f;

        GameObject manager = Make("GameManager");
        GameManager gm = manager.AddComponent<GameManager>();
        manager.AddComponent<AudioSource>();
        gm.gamesBetweenAds = 2;
        // Matches the "30" the Timer label starts with.
        gm.gameTime = 30;
        GameObject ads = Make("AdManager");
        ads.AddComponent<AdController>().platform = AdController.Platform.Android;

        GameObject aimZone = Make("AimZone", null, 0, 2.5f);
        Collider2D aim = aimZone.AddComponent<Collider2D>();
        aim.isTrigger = true;
        aim.radius = 6;

        GameObject revolverObj = Sprite("Revolver", null, 0, -6);
        Revolver revolver = revolverObj.AddComponent<Revolver>();
        revolverObj.AddComponent<AudioSource>();
        revolver.aimZone = aimZone;
        revolver.bulletPrefab = bullet;
        revolver.bulletExpPrefab = expBullet;
        revolver.fallingShellPrefab = fallingShell;
        revolver.smallPoof = smallPoof;
        revolver.bulletOrigin = new Vector3(0, -4.5f, 0);
        revolver.shellNormalSprite = Art("shell");
        revolver.shellExpSprite = Art("shellExplosive");
        revolver.cartridgeInPos = new Vector2(0.3f, 0.2f);
        revolver.cartridgeOutPos = new Vector2(-0.7f, 0.2f);
        revolver.recoilSize = new Vector3(1.15f, 0.85f, 1);
        // Starts at the same point as cartridgeInPos, (0.3, 0.2).
        revolver.cartridge = Make("Cartridge", revolverObj, 0.3f, 0.2f);
        // Places 12 sprites on a circle of radius 0.25, one every 60°. Indices 0–5 give the
        // visible Shell0–Shell5, and 6–11 give the hidden FallingShell0–FallingShell5 at the same
        // six spots. Example: i = 1 and i = 7 both sit at (-0.217, 0.125). These children are not
        // prefabs.
        for (int i = 0; i < 12; i++)
        {
            Vector3 at = Quaternion.Euler(0, 0, 60 * i) * new Vector3(0, 0.25f, 0);
            Sprite((i < 6 ? "Shell" : "FallingShell") + i % 6, revolver.cartridge, at.x, at.y, i < 6);
        }
        revolver.hammerNorm = Sprite("HammerNorm", revolverObj, -0.5f, 0.3f);
        // Starts hidden, 0.1 left of HammerNorm.
        revolver.hammerBack = Sprite("HammerBack", revolverObj, -0.6f, 0.3f, false);
        revolver.muzzleFlash = Make("MuzzleFlash", revolverObj, 0, 1.5f);
        revolver.muzzleFlash.AddComponent<ParticleSystem>();
        revolver.hammerSparks = Make("HammerSparks", revolverObj, -0.5f, 0.3f);
        revolver.hammerSparks.AddComponent<ParticleSystem>();
        revolver.reloadIcon = Sprite("ReloadIcon", revolverObj, 0, 1.2f, false);
        revolver.hammerCockClip = Clip("hammerCock");
        revolver.hammerClickInClip = Clip("hammerClickIn");
        revolver.fireClip = Clip("fire");
        revolver.fireLastClip = Clip("fireLast");
        revolver.cartridgeOutClip = Clip("cartridgeOut");
        revolver.cartridgeInClip = Clip("cartridgeIn");
        revolver.shellsFallingClip = Clip("shellsFalling");
        revolver.bulletInClip = Clip("bulletIn");
        revolver.bulletExpInClip = Clip("bulletExpIn");

        GameObject menu = Make("MainMenuUI", ui: true);
        menu.AddComponent<GrowOnAwake>();
        // Btn makes a Text label with a Button; Play and Retry both call gm.startGame.
        Btn("PlayButton", menu, 0, -2, "Play", gm.startGame);
        Btn("TutorialButton", menu, 0, -3.5f, "Tutorial", gm.tutorial);
        GameObject menuRevolver = Sprite("MenuRevolver", menu, 0, 3, ui: true);
        // Both menu bodies are kinematic with gravity 0, so only a set velocity moves them;
        // SpinHandle gets the revolver's body.
        Rigidbody2D body = menuRevolver.AddComponent<Rigidbody2D>();
        body.isKinematic = true;
        body.gravityScale = 0;
        GameObject handle = Sprite("Handle", menuRevolver, 1, 0, ui: true);
        Rigidbody2D handleBody = handle.AddComponent<Rigidbody2D>();
        handleBody.isKinematic = true;
        handleBody.gravityScale = 0;
        SpinHandle spin = handle.AddComponent<SpinHandle>();
        spin.revolverRb = body;
        spin.grapDist = 200;
        Sprite("CircleMarker", menu, 0, 0, ui: true).AddComponent<DetectCircleGesture>();
        // A root object outside MainMenuUI, returned in the roots list and handed to gm
        // separately.
        GameObject tutorialMarker = Sprite("TutorialMarker", null, 1.5f, -3.5f, ui: true);

        GameObject countDown = Make("CountDownUI", null, 0, 1, ui: true);
        foreach (string digit in new[] { "3", "2", "1" })
        {
            // Three digit labels, Digit3, Digit2 and Digit1, parented in that order. onlyDisable
            // and the inactive start let the same objects be shown again.
            ShrinkDestroy shrink = Label("Digit" + digit, countDown, digit).gameObject.AddComponent<ShrinkDestroy>();
            shrink.lifetime = 0.6f;
            shrink.sizeLerp = 0.3f;
            shrink.onlyDisable = true;
            shrink.gameObject.SetActive(false);
        }

        GameObject pauseMenu = Make("PauseMenu", ui: true);
        // Listeners run in the order given: gm.resume first, then the pause menu is hidden. The
        // pause button below does the reverse pair, calling gm.pause and then showing the menu.
        Btn("ResumeButton", pauseMenu, 0, 0, "Resume", gm.resume, () => pauseMenu.SetActive(false));
        pauseMenu.SetActive(false);
        GameObject inGame = Make("InGameUI", ui: true);
        gm.timerText = Label("Timer", inGame, "30");
        gm.msTimerText = Label("MsTimer", inGame, ".0");
        gm.scoreText = Label("Score", inGame, "0");
        gm.coinText = Label("Coins", inGame, "$0");
        Btn("PauseButton", inGame, 3.5f, 7.3f, "||", gm.pause, () => pauseMenu.SetActive(true));
        // Not a Label, so it has no Text. OnClick adds its Button directly, and its listeners run
        // gm.toggleAudio and then icon.toggle.
        GameObject sound = Make("SoundButton", inGame, 3.5f, 6.3f, ui: true);
        ToggleIcon icon = sound.AddComponent<ToggleIcon>();
        icon.icon1 = Sprite("SoundOn", sound, 0, 0, ui: true);
        // Positional false and true: SoundOff starts inactive and gets a RectTransform.
        icon.icon2 = Sprite("SoundOff", sound, 0, 0, false, true);
        OnClick(sound, gm.toggleAudio, icon.toggle);
        GameObject loader = Sprite("Speedloader", inGame, 3, -6.5f, ui: true);
        Speedloader speedloader = loader.AddComponent<Speedloader>();
        speedloader.revolverObj = revolverObj;
        speedloader.xOffset = -1.5f;
        OnClick(loader, speedloader.load);

        GameObject gameOver = Make("GameOverUI", ui: true);
        RiseOnEnable rise = gameOver.AddComponent<RiseOnEnable>();
        rise.lowerY = -12;
        rise.posLerp = 0.15f;
        rise.rotLerp = 0.15f;
        // These labels start with empty text.
        gm.finalScoreText = Label("FinalScore", gameOver);
        gm.highScoreText = Label("HighScore", gameOver);
        gm.targetsHitText = Label("TargetsHit", gameOver);
        gm.totalTimeText = Label("TotalTime", gameOver);
        gm.accuracyText = Label("Accuracy", gameOver);
        Btn("RetryButton", gameOver, -1.5f, -4, "Retry", gm.startGame);
        Btn("MenuButton", gameOver, 1.5f, -4, "Menu", gm.mainMenu);
        gameOver.SetActive(false);

        // A prefab that serves only as a parent for the three tutorial targets. It is not a root,
        // so those targets are not in the scene.
        GameObject tutorialTargets = Prefab(Make("TutorialTargets"));
        GameObject tutorialObj = Make("Tutorial");
        Tutorial tutorial = tutorialObj.AddComponent<Tutorial>();
        tutorial.RevolverObj = revolverObj;
        tutorial.targetsPrefab = tutorialTargets;
        tutorial.fireGestures = Make("FireGestures", tutorialObj);
        // The arrays pair by index: targets at (0, 4), (-2, 3) and (2, 5), each with a FireHint at
        // the same spot.
        float[] targetX = { 0, -2, 2 }, targetY = { 4, 3, 5 };
        for (int i = 0; i < 3; i++)
        {
            NewTarget("TutorialTarget" + i, tutorialTargets, targetX[i], targetY[i], points: 0, bonus: 0).lifetime = 1000;
            Hint("FireHint" + i, tutorial.fireGestures, targetX[i], targetY[i], Vector3.zero);
        }
        // A nonzero moveBy makes Hint move the visual; a zero one, as for LoadHint, makes it grow
        // instead. Vector3.up * -1 is (0, -1, 0).
        tutorial.hammerGesture = Hint("HammerHint", tutorialObj, 0, -5, Vector3.up * -1);
        tutorial.cartridgeOutGesture = Hint("OpenHint", tutorialObj, 0.5f, -6, Vector3.right * -1);
        tutorial.cartridgeInGesture = Hint("CloseHint", tutorialObj, -0.5f, -6, Vector3.right);
        tutorial.dumpGesture = Hint("DumpHint", tutorialObj, -0.7f, -5, Vector3.up * -1);
        tutorial.loadGesture = Hint("LoadHint", tutorialObj, 0, -7, Vector3.zero);
        tutorial.twoThumbs = Sprite("TwoThumbs", tutorialObj, 0, -7.5f);
        tutorialObj.SetActive(false);

        gm.inGameUI = inGame;
        gm.gameOverUI = gameOver;
        gm.mainMenuUI = menu;
        gm.countDownUI = countDown;
        gm.tutorialObj = tutorialObj;
        gm.revolver = revolverObj;
        gm.aimZone = aimZone;
        gm.tutorialMarker = tutorialMarker;
        // Engine.Load adds the roots in this order, so Awake, OnEnable and later Start reach them
        // camera first and tutorial last.
        return new[] { camera, manager, ads, revolverObj, aimZone, menu, tutorialMarker, countDown, inGame, pauseMenu, gameOver, tutorialObj };
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", bool ui = false)
    {
        // UI objects get a RectTransform at creation; the others get a plain Transform.
        GameObject g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        g.tag = tag;
        // The parent is set before the position, so x and y are relative to the parent; with no
        // parent they are world coordinates.
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// Returns the same object; a later object with the same name replaces the earlier entry.
    /// </summary>
    static GameObject Prefab(GameObject g) => prefabs[g.name] = g;

    /// <summary>
    /// A blank placeholder that carries only its name, which the stub's log lines print.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Sprite(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, bool ui = false)
    {
        GameObject g = Make(name, parent, x, y, ui: ui);
        g.AddComponent<SpriteRenderer>().sprite = Art(name);
        // Activation is set last, after the renderer, so a false active hides an object that is
        // already complete.
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// A sprite with a circle collider and a body that moves only by its velocity unless dynamic.
    /// </summary>
    static GameObject Body(string name, GameObject parent, float x, float y, string tag, float radius, bool kinematic = true)
    {
        GameObject g = Sprite(name, parent, x, y);
        // Replaces the "Untagged" that Make gave through Sprite.
        g.tag = tag;
        g.AddComponent<Collider2D>().radius = radius;
        Rigidbody2D rb = g.AddComponent<Rigidbody2D>();
        rb.isKinematic = kinematic;
        // Every body has gravity 0, so only Knife, Bullet and ExpBullet, which pass kinematic
        // false, differ from the rest.
        rb.gravityScale = 0;
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "", float x = 0, float y = 0)
    {
        Text t = Make(name, parent, x, y, ui: true).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Listeners are added in argument order and run in that order on a click.
    /// </summary>
    static void Btn(string name, GameObject parent, float x, float y, string text, params UnityAction[] calls) =>
        OnClick(Label(name, parent, text, x, y).gameObject, calls);

    static void OnClick(GameObject g, params UnityAction[] calls)
    {
        // Each call adds a new Button, so calling it twice on one object gives two Buttons.
        Button b = g.AddComponent<Button>();
        foreach (UnityAction call in calls) b.onClick.AddListener(call);
    }

    static GameObject Hint(string name, GameObject parent, float x, float y, Vector3 moveBy)
    {
        GameObject g = Sprite(name, parent, x, y);
        GestureVisual visual = g.AddComponent<GestureVisual>();
        visual.moveBy = moveBy;
        // Exactly one of moveIn and growIn is true, decided by whether moveBy is zero.
        visual.moveIn = moveBy != Vector3.zero;
        visual.growIn = !visual.moveIn;
        visual.minDifference = 0.05f;
        visual.moveLerp = 0.1f;
        visual.growLerp = 0.1f;
        visual.colorLerpIn = 0.2f;
        visual.colorLerpOut = 0.2f;
        return g;
    }
}
