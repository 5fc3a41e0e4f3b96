using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, from scene Start to Home, and keeps what it prints. Seeds
/// for which Play picks a game: Drinking 14, Fold 1, Ftoor 9, Line 0, Lqma 4 (day) and 6 (night).
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter Console0 = Console.Out;
    readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(Output);
        Engine.Reset();
        HomeManger.MonsterAdShowed = false;
        AdsManger.Initialized = false;
        AdsManger.instance = null;
        Scenes.Register();
        Engine.Load("Start");
        Run("wait 1.1");
    }

    public void Dispose() => Console.SetOut(Console0);

    protected string Printed => Output.ToString();

    protected static void Run(params string[] commands) => Array.ForEach(commands, Program.Run);

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static MainManger Main => Find<MainManger>("MainManger");

    protected static bool Active(string name) => GameObject.Find(name) != null;

    /// <summary>Plays the game that the seed picks, at the level given, up to its first frame.</summary>
    protected static void Play(int seed, int level = 1)
    {
        Run("seed " + seed, "call HomeManger Play");
        Engine.Frame();
        Main.Level = level;
        Engine.Frame();
    }

    /// <summary>Lets the game that ended move on, then plays again from Home.</summary>
    protected static void PlayAgain(int seed, int level = 1)
    {
        Run("wait 2.8", "load Home");
        Play(seed, level);
    }

    /// <summary>Runs frames until the condition holds, for 20 s at most.</summary>
    protected static void Until(Func<bool> condition)
    {
        for (int i = 0; i < 1200 && !condition(); i++)
            Engine.Frame();
    }

    /// <summary>The pointer in world units, with the camera at (0, 0) and size 5.</summary>
    protected static string At(float x, float y) => FormattableString.Invariant($"{960 + 108 * x} {540 + 108 * y}");
}
