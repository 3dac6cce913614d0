// Plays the scenes that example/ builds through its own commands, as a player would. The engine
// and GameData are static, so the tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
        GameData.kills = 0;
        Program.Start();
    }

    static void Play(params string[] commands) { foreach (var c in commands) Program.Do(c); }
    static GameObject Find(string name) => Program.Find(name);
    static string Text(string name) => Find(name).GetComponent<Text>().text;

    [Fact]
    public void LoadingScreenCyclesItsDotsThenOpensTheMenu()
    {
        Play("wait 0.55");
        Assert.Equal("loading.", Text("txt"));
        Play("wait 1");
        Assert.Equal("loading...", Text("txt"));
        Play("wait 0.5");
        Assert.Equal("loading", Text("txt"));
        Play("wait 3.8");
        Assert.Equal(0, Engine.scene);
        Play("wait 0.3");
        Assert.Equal(1, Engine.scene);
    }
}
