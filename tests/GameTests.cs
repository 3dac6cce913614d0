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
        // Each test gets a new empty file. Saved coins, kills and scores therefore start blank and
        // don't leak between tests.
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
        // GameData is static and outlives a test, so its kills are reset before the scenes are
        // rebuilt.
        GameData.kills = 0;
        Program.Start();
    }

    static void Play(params string[] commands) { foreach (var c in commands) Program.Do(c); }
    static GameObject Find(string name) => Program.Find(name);
    static string Text(string name) => Find(name).GetComponent<Text>().text;
    static List<GameObject> All(string name) => Engine.objects.Where(o => o.name == name).ToList();
    static Vector2 Velocity(string name) => Find(name).GetComponent<Rigidbody2D>().velocity;
    static bool Flipped() => Find("gun").GetComponent<SpriteRenderer>().flipY;

    static float Angle(GameObject o)
    {
        Quaternion q = o.transform.rotation;
        // The z angle in degrees, assuming a pure z rotation: 15° gives z = sin 7.5° and w = cos
        // 7.5°, which is 2 · 7.5 = 15.
        return 2 * MathF.Atan2(q.z, q.w) * Mathf.Rad2Deg;
    }

    // Through the loading screen to the menu; kills set there count in the game that follows.
    static void ToMenu(int kills = 0)
    {
        // The loading test sees the scene still at index 0 after 5.85 s and at index 1 after 6.15
        // s, so 6.5 s is safely in the menu.
        Play("wait 6.5");
        // The kills are set only once the menu has loaded, because the menu clears them (see
        // MenuShowsTheSavedTotalsAndClearsTheRunsKills).
        GameData.kills = kills;
    }

    static void ToGame(int kills = 0)
    {
        ToMenu(kills);
        // The click only asks for the load, which happens at the end of the next frame. The three
        // frames of 0.05 s also let the game scripts run Awake and Start.
        Play("click playbtn", "wait 0.05");
    }

    // The mouse from the player toward a point, the camera being on the player.
    static void AimAt(Vector3 target)
    {
        // The player's place on screen is taken as (960, 540). The mouse goes 400 pixels from
        // there toward the target: a target straight left gives "mouse 560 540".
        Vector3 d = (target - Find("player").transform.position).normalized;
        Play($"mouse {(int)(960 + 400 * d.x)} {(int)(540 + 400 * d.y)}");
    }

    static void ShootZombies()
    {
        foreach (var zombie in All("zombie"))
        {
            AimAt(zombie.transform.position);
            // 0.55 s between presses keeps each shot past the half-second wait between shots.
            Play("press Mouse0", "wait 0.55");
        }
        // A last half second lets the final bullet reach its zombie.
        Play("wait 0.5");
    }

    [Fact]
    public void LoadingScreenCyclesItsDotsThenOpensTheMenu()
    {
        // The dots grow: 0.55 s gives one dot, 1.55 s gives three, and 2.05 s is back to none.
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
    public void MusicStartsPausedAndMTogglesItInEveryScene()
    {
        Play("wait 0.1");
        var music = Find("music").GetComponent<AudioSource>();
        Assert.False(music.isPlaying);
        Play("press M");
        Assert.True(music.isPlaying);
        ToGame();
        // The music object survives the scene change, so after loading the game it is still the
        // same instance and still playing.
        Assert.Same(music, Find("music").GetComponent<AudioSource>());
        Assert.True(music.isPlaying);
        Play("press M");
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void F11TurnsFullscreenOnAndOff()
    {
        Play("press F11");
        Assert.True(Screen.fullScreen);
        Play("press F11");
        Assert.False(Screen.fullScreen);
    }

    [Fact]
    public void MenuShowsTheSavedTotalsAndClearsTheRunsKills()
    {
        // The constructor already started the loading scene, but the menu reads these values only
        // when it loads 6.5 s later.
        PlayerPrefs.SetInt("totalkills", 42);
        PlayerPrefs.SetInt("coins", 7);
        GameData.kills = 5;
        Play("wait 6.5");
        Assert.Equal("42", Text("totalkills"));
        Assert.Equal("7", Text("coins"));
        Assert.Equal(0, GameData.kills);
    }

    [Fact]
    public void PlayOpensTheGame()
    {
        ToGame();
        Assert.Equal(2, Engine.scene);
        Assert.NotNull(Find("player"));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        ToMenu();
        Play("click quitbtn");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void UpgradesPanelShowsTheBestScoreAndCloses()
    {
        PlayerPrefs.SetInt("highscore", 12);
        ToMenu();
        // The panel starts inactive, so its best-score label can't be found until the Upgrades
        // button opens it.
        Assert.Null(Find("bestscore"));
        Play("click upgradesbtn");
        Assert.Equal("12", Text("bestscore"));
        Play("click quitupgradesui");
        Assert.Null(Find("upgradeui"));
    }

    [Fact]
    public void FastReloadIsSoldOnceForAHundredCoinsThenHalvesTheReloadAndDoublesTheWaves()
    {
        PlayerPrefs.SetInt("coins", 99);
        ToMenu();
        // With 99 coins the purchase fails, leaving both the coins and the "fastrel" key
        // untouched.
        Play("click upgradesbtn", "click upgraderel");
        Assert.Equal(99, PlayerPrefs.GetInt("coins"));
        Assert.False(PlayerPrefs.HasKey("fastrel"));
        PlayerPrefs.SetInt("coins", 150);
        Play("click upgraderel");
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("fastrel"));
        PlayerPrefs.SetInt("coins", 150);
        // A second purchase with 150 coins charges nothing, so the upgrade is sold only once.
        Play("click upgraderel");
        Assert.Equal(150, PlayerPrefs.GetInt("coins"));

        Program.Start();
        ToMenu();
        Play("click upgradesbtn");
        Assert.Equal("(out of stock)", Text("isowned"));
        Play("click playbtn", "wait 0.05");
        // The first wave is doubled, 6 zombies instead of the 3 of a normal start.
        Assert.Equal(6, All("zombie").Count);
        Play("mouse 0 540", "hold Mouse0", "wait 0.95");
        // Four bullets in 0.95 s, where the plain gun fires two in 0.9 s in HeldButtonFires…, so
        // reloading takes half as long.
        Assert.Equal(4, All("bullet").Count);
    }

    [Fact]
    public void ButtonLabelTurnsOpaqueUnderThePointer()
    {
        ToMenu();
        Text play = Find("playbtn text").GetComponent<Text>(), quit = Find("quitbtn text").GetComponent<Text>();
        Play("hover playbtn");
        // The label turns fully opaque under the pointer; moving to another button sets it back to
        // 0.5.
        Assert.True(play.color.a >= 1);
        Play("hover quitbtn");
        Assert.Equal(0.5f, play.color.a);
        Assert.True(quit.color.a >= 1);
    }

    [Fact]
    public void TitleSwingsBetweenItsLimitsAndTheCubeTurns()
    {
        ToMenu();
        Quaternion cube = Find("cube").transform.rotation;
        var angles = new List<float>();
        // Twenty frames of about 1/60 s each, long enough to see the title reach both ends of its
        // swing at ±15°.
        for (int i = 0; i < 20; i++)
        {
            Play("wait 0.0167");
            angles.Add(Angle(Find("title")));
        }
        Assert.Equal(15, angles.Max(), 0.01);
        Assert.Equal(-15, angles.Min(), 0.01);
        Assert.NotEqual(cube, Find("cube").transform.rotation);
    }

    [Fact]
    public void KeysMoveThePlayerFasterWithShiftAndTheCameraFollows()
    {
        ToGame();
        var view = Find("Main Camera").GetComponent<Camera>();
        Play("hold A", "wait 0.5");
        // Walking speed is 7.5 and sprinting with shift is 15, both to the left along x after half
        // a second of holding.
        Assert.Equal(-7.5, Velocity("player").x, 0.01);
        Play("hold LeftShift", "wait 0.5");
        Assert.Equal(-15, Velocity("player").x, 0.01);
        // The camera's orthographic size grows a little while sprinting and is back at 5 once the
        // player stops.
        Assert.Equal(5.1, view.orthographicSize, 0.01);
        Play("release A", "release LeftShift", "wait 3");
        Assert.True(Velocity("player").magnitude < 0.01f);
        Assert.Equal(5, view.orthographicSize);
        Vector3 player = Find("player").transform.position, camera = view.transform.position;
        // Three more seconds of coasting still leave the player well left of x -10. The camera
        // keeps the player's x and its own z of -100.
        Assert.True(player.x < -10);
        Assert.Equal(player.x, camera.x, 0.01);
        Assert.Equal(-100, camera.z);
    }

    [Fact]
    public void EscapePausesTimeAndTheGun()
    {
        ToGame();
        // The gun first aims right, then the game is paused, so the checks below can tell whether
        // the gun turns while paused.
        Play("mouse 1920 540", "wait 0.05", "press Escape");
        Assert.NotNull(Find("pausemenu"));
        Assert.Equal(0, Time.timeScale);
        Play("mouse 0 540", "hold Mouse0", "wait 0.5");
        // While paused, holding fire makes no bullet and the gun doesn't flip toward the mouse on
        // the left.
        Assert.Empty(All("bullet"));
        Assert.False(Flipped());
        Play("press Escape", "wait 0.1");
        Assert.Null(Find("pausemenu"));
        Assert.Equal(1, Time.timeScale);
        // Once resumed, the held button fires a single bullet within 0.1 s and the gun turns and
        // flips.
        Assert.Single(All("bullet"));
        Assert.True(Flipped());
    }

    [Fact]
    public void GunTurnsTowardTheMouseAndFlipsOnTheLeft()
    {
        ToGame();
        Play("mouse 1920 1080", "wait 0.05");
        // The corner (1920, 1080) lies 80/9 ≈ 8.89 units right of and 5 units above the centre, a
        // 16:9 view whose half height is 5. The gun should therefore point at atan(5 / 8.89) ≈
        // 29.4°.
        Assert.Equal(Math.Atan2(5, 80 / 9.0) * 180 / Math.PI, Angle(Find("gun")), 0.1);
        Assert.False(Flipped());
        Play("mouse 0 540", "wait 0.05");
        // Straight left gives ±180°, so only the size of the angle is checked.
        Assert.Equal(180, Math.Abs(Angle(Find("gun"))), 0.1);
        Assert.True(Flipped());
    }

    [Fact]
    public void HeldButtonFiresEveryHalfSecondAndBulletsEndAtWallsOrAfterTheirLifetime()
    {
        ToGame();
        Play("mouse 960 1080", "hold Mouse0", "wait 0.9", "release Mouse0");
        // 0.9 s of holding fires at the start and again after half a second: two bullets, both
        // flying up at about speed 10.
        Assert.Equal(2, All("bullet").Count);
        Assert.All(All("bullet"), b => Assert.True(b.GetComponent<Rigidbody2D>().velocity.y > 9.9f));
        // The animator is in the shooting state until the gun can fire again.
        Assert.Equal(1, Find("gun").GetComponent<Animator>().GetInteger("shouldshot"));
        Play("wait 0.8");
        // 0.8 s later both bullets are gone and the animator's "shouldshot" is back to 0.
        Assert.Empty(All("bullet"));
        Assert.Equal(0, Find("gun").GetComponent<Animator>().GetInteger("shouldshot"));
        Play("mouse 0 540", "press Mouse0", "hold A", "wait 1.9");
        // A shot to the left while walking left: the bullet still exists after 1.9 s and is gone
        // 0.2 s later.
        Assert.Single(All("bullet"));
        Play("wait 0.2");
        Assert.Empty(All("bullet"));
    }

    [Fact]
    public void AHitCountsOnceAndTheZombieFadesAway()
    {
        ToGame();
        int zombies = All("zombie").Count;
        ShootZombies();
        // Each zombie adds one kill, both to the run's count and to the saved total.
        Assert.Equal(zombies, GameData.kills);
        Assert.Equal(zombies, PlayerPrefs.GetInt("totalkills"));
        // Hit zombies are not removed at once; their sprites fade below full alpha.
        Assert.All(All("zombie"), z => Assert.True(z.GetComponent<SpriteRenderer>().color.a < 1));
        AimAt(All("zombie")[0].transform.position);
        Play("press Mouse0", "wait 1");
        // A second hit on a fading zombie adds no kill.
        Assert.Equal(zombies, GameData.kills);
        Play("wait 4");
        // Four more seconds and the faded zombies are gone.
        Assert.Empty(All("zombie"));
    }

    [Fact]
    public void WavesOfThreeComeEveryTenSecondsAndOnlyTheKillCounterStays()
    {
        ToMenu();
        Play("click playbtn", "wait 0.0167");
        // A text object is made after the game scene has loaded. 0.05 s later it must be gone,
        // while the kill counter's text remains.
        new GameObject("hint", typeof(RectTransform), typeof(Text)).GetComponent<Text>().text = "Shoot them all";
        Play("wait 0.05");
        Assert.Null(Find("hint"));
        Assert.Equal("kills: 0", Text("kills"));
        Assert.Equal(3, All("zombie").Count);
        Assert.All(All("zombie"), z => Assert.True(z.transform.position.x > 10));
        // The counter shows the new count on its own. Holding A keeps the player moving left, away
        // from the zombies on the right, while the next wave is awaited.
        GameData.kills = 4;
        Play("hold A", "wait 9.8");
        Assert.Equal("kills: 4", Text("kills"));
        // After about 9.87 s of play there are still 3 zombies; about 10.17 s gives 6, so waves
        // come every ten seconds.
        Assert.Equal(3, All("zombie").Count);
        Play("wait 0.3");
        Assert.Equal(6, All("zombie").Count);
    }

    [Fact]
    public void AtAHundredKillsTheDoorLeadsToTheEndScene()
    {
        // The run starts at 100 kills, and shooting the first wave clears the arena before the
        // door is tried.
        ToGame(100);
        ShootZombies();
        Play("press E", "wait 0.8");
        Assert.Equal(2, Engine.scene);
        // E opens the door without leaving the scene. The counter shows the message for a while
        // and then empties.
        Assert.Equal("The door is unlocked now", Text("kills"));
        Play("wait 2.5");
        Assert.Equal("", Text("kills"));
        Play("wait 5");
        Assert.Empty(All("zombie"));
        Play("hold W");
        // The player walks up frame by frame, for at most 120 frames (about 2 s), until the
        // counter shows a message. The limit keeps the test from hanging.
        for (int i = 0; i < 120 && Text("kills") == ""; i++) Play("wait 0.0167");
        Assert.Equal("Press e to exit", Text("kills"));
        Play("press E", "wait 0.0167");
        // Pressing E at that point loads the end scene, index 3, within one frame.
        Assert.Equal(3, Engine.scene);
    }

    [Fact]
    public void AZombieReachingThePlayerEndsTheRunForAThirdOfTheKillsInCoins()
    {
        ToGame(7);
        Play("wait 3.5");
        // Seven kills pay 3 coins, a third rounded up. The run then stops time, removes the gun
        // and shows the game-over screen.
        Assert.Equal(3, PlayerPrefs.GetInt("coins"));
        Assert.Equal(0, Time.timeScale);
        Assert.Null(Find("gun"));
        Assert.NotNull(Find("gameovrscreen"));
        // Time running again lets the other zombies reach the player too.
        Time.timeScale = 1;
        Play("wait 1");
        // With time running again, further zombies reach the player without paying the coins a
        // second time.
        Assert.Equal(3, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void GameOverScreenOnlyRaisesTheBestScoreAndRestartsOrReturns()
    {
        PlayerPrefs.SetInt("highscore", 1);
        ToGame();
        ShootZombies();
        // At most 900 frames (about 15 s) of waiting for a zombie to end the run.
        for (int i = 0; i < 900 && Find("gameovrscreen") == null; i++) Play("wait 0.0167");
        // Three kills beat the saved best of 1. A run scoring lower would leave the best score
        // unchanged.
        Assert.Equal(3, PlayerPrefs.GetInt("highscore"));
        Play("click tryagain", "wait 0.05");
        Assert.Equal(2, Engine.scene);
        Assert.Equal(1, Time.timeScale);
        // Try again reloads the game scene with time running and the run's kills back to 0.
        Assert.Equal(0, GameData.kills);
        Play("wait 3.5");
        // With no shooting, the new run ends within 3.5 s, as in the test above it.
        Assert.NotNull(Find("gameovrscreen"));
        Play("click backtomenu", "wait 0.05", "click upgradesbtn");
        Assert.Equal(1, Engine.scene);
        // Back in the menu, the Upgrades panel shows the best score of 3 that was saved before.
        Assert.Equal("3", Text("bestscore"));
    }

    [Fact]
    public void ABumpedCrateSlowsToAStop()
    {
        ToGame();
        // Walking down bumps the crate below the player. After the key is released the crate ends
        // up pushed past y -4.5 and at rest.
        Play("hold S", "wait 0.6", "release S", "wait 1");
        var crate = Find("crate");
        Assert.True(crate.transform.position.y < -4.5f);
        Assert.Equal(Vector2.zero, crate.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void EndSceneSlidesDownThenOpensTheMenu()
    {
        // Begins directly in the end scene, index 3, without going through the loading screen.
        Engine.Begin(3);
        Play("wait 2.5");
        Assert.InRange(Find("credits").transform.position.y, -420, -390);
        Play("wait 2.7");
        // The credits stop at -812 and stay there. The scene changes to the menu between 5.2 s and
        // 5.6 s.
        Assert.Equal(-812, Find("credits").transform.position.y);
        Assert.Equal(3, Engine.scene);
        Play("wait 0.4");
        Assert.Equal(1, Engine.scene);
    }
}
