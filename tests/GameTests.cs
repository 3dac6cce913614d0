// Plays the scenes that example/ builds through its own commands, as a player would. The engine
// and GameData are static, so the tests run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
    static List<GameObject> All(string name) => Engine.objects.Where(o => o.name == name).ToList();

    // Through the loading screen to the menu; kills set there count in the game that follows.
    static void ToMenu(int kills = 0)
    {
        Play("wait 6.5");
        GameData.kills = kills;
    }

    static void ToGame(int kills = 0)
    {
        ToMenu(kills);
        Play("click playbtn", "wait 0.05");
    }

    // The mouse from the player toward a point, the camera being on the player.
    static void AimAt(Vector3 target)
    {
        Vector3 d = (target - Find("player").transform.position).normalized;
        Play($"mouse {(int)(960 + 400 * d.x)} {(int)(540 + 400 * d.y)}");
    }

    static void ShootZombies()
    {
        foreach (var zombie in All("zombie"))
        {
            AimAt(zombie.transform.position);
            Play("press Mouse0", "wait 0.55");
        }
        Play("wait 0.5");
    }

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

    [Fact]
    public void GameOverScreenOnlyRaisesTheBestScoreAndRestartsOrReturns()
    {
        PlayerPrefs.SetInt("highscore", 1);
        ToGame();
        ShootZombies();
        for (int i = 0; i < 900 && Find("gameovrscreen") == null; i++) Play("wait 0.0167");
        Assert.Equal(3, PlayerPrefs.GetInt("highscore"));
        Play("click tryagain", "wait 0.05");
        Assert.Equal(2, Engine.scene);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, GameData.kills);
        Play("wait 3.5");
        Assert.NotNull(Find("gameovrscreen"));
        Play("click backtomenu", "wait 0.05", "click upgradesbtn");
        Assert.Equal(1, Engine.scene);
        Assert.Equal("3", Text("bestscore"));
    }
}
