using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new player's first run and drives the scenes as the player and the host do.
public abstract class Play
{
    protected Play()
    {
        // Zeroes every GameValues field so that each test starts as a new player.
        foreach (FieldInfo f in typeof(GameValues).GetFields()) f.SetValue(null, 0);
        Players.VideoAdsCount = 0;
        PlatformCreator.isCreatePlatform = false;
        // A fixed seed makes the platform layout the same on every run.
        UnityEngine.Random.InitState(7);
    }

    protected static Players Game => Scenes.Players;

    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Host.Step(false);
    }

    protected static void Frames(int count, bool held = false)
    {
        for (int i = 0; i < count; i++) Host.Step(held);
    }

    // THE GAME STARTS AGAIN: GAMEVALUES' INITIALIZER RUNS ONCE MORE AND READS BACK WHAT WAS SAVED
    protected static unsafe void Restart() =>
        ((delegate*<void>)typeof(GameValues).TypeInitializer.MethodHandle.GetFunctionPointer())();

    protected static string Log(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        // Console output is restored even when the action throws.
        try { action(); } finally { Console.SetOut(console); }
        return log.ToString();
    }

    /// <summary>
    /// Null when no child of the platform carries the tag.
    /// </summary>
    protected static Collider Piece(Transform platform, string tag) =>
        Enumerable.Range(0, platform.childCount).Select(platform.GetChild)
            .Where(t => t.gameObject.tag == tag).Select(t => t.GetComponent<Collider>()).FirstOrDefault();

    // THE ROCKET MEETS A FRIEND PIECE OF THE NEXT PLATFORM
    protected static void Break()
    {
        Host.Touch(Piece(Host.Next(), "Friend"));
        Host.Step(false);
    }

    protected static Collider Finish()
    {
        Collider finish;
        while ((finish = Piece(Host.Platforms().Last(), "Finish")) == null) Break();
        return finish;
    }

    protected static void Die()
    {
        Host.Touch(Piece(Host.Next(), "Enemy"));
        Frames(4, held: true);
    }
}
