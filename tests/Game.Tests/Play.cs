using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A player session: the game scene loaded as the player loads it, on its own save folder, driven
/// by the player's commands, with the log kept.
/// </summary>
public class Play
{
    public readonly StringWriter log = new StringWriter();

    public Play(string save = null)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.persistentDataPath = save ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Engine.log = log;
        GameScene.Load();
    }

    public string Do(params string[] commands) => string.Concat(commands.Select(Commands.Run));

    /// <summary>
    /// Runs frames until the condition holds, for at most five seconds.
    /// </summary>
    public void Until(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++) Do("wait 0.0167");
        Assert.True(done());
    }

    /// <summary>
    /// Starts a round and waits out the countdown; without spawning only the test's targets stand.
    /// </summary>
    public GameManager Round(bool spawn = false)
    {
        GameManager gm = Get<GameManager>("GameManager");
        gm.spawnTargets = spawn;
        Do("press PlayButton", "wait 3.1");
        return gm;
    }

    public void Shoot(float x, float y) => Do("swipe 0 -6 0 -7", FormattableString.Invariant($"tap {x} {y}"));

    public static GameObject Put(string prefab, float x, float y)
    {
        GameObject g = UnityEngine.Object.Instantiate(GameScene.prefabs[prefab]);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static string Text(string name) => Get<Text>(name).text;

    public static string Saved(string file) => File.ReadAllText(Path.Combine(Application.persistentDataPath, file));

    /// <summary>
    /// Fails when a callback threw.
    /// </summary>
    public void Clean() => Assert.DoesNotContain("Exception", log.ToString());
}
