using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as play/ does, from empty PlayerPrefs on a desktop, reads what it
/// prints, and fails when a script throws.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Application.platform = RuntimePlatform.LinuxPlayer;
        Advertisement.shown = 0;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Equal(0, Engine.errors);
    }

    protected static void Start(int level, int player = 1) => Program.Start(level, player);

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Execute(command);
    }

    protected static GameObject Obj(string name) => Engine.objects.Single(o => o.name == name);
    protected static T Get<T>(string name) => Obj(name).GetComponent<T>();
    protected static bool Active(string name) => Obj(name).activeSelf;
    protected static string LastSound(string name) => Get<AudioSource>(name).lastOneShot?.name;
}
