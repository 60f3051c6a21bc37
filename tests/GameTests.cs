/*
 * Drives the game through Player by typing lines as a user would, then checks scenes, shown
 * objects, label texts, the car's position, the ad count and the leaderboard. Application, Input,
 * GameUI.Score, the ad count and the leaderboard are static and shared, so parallel runs are
 * turned off, and tests read counts before acting or reset them. Console output is captured so
 * that printed leaderboard and share text can be checked.
 */
using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// The constructor loads the scene and sends Start; each line then runs at least one frame.
    /// </summary>
    static Player Play(int scene, params string[] lines)
    {
        var player = new Player(scene);
        foreach (var line in lines)
        {
            player.Run(line);
        }
        return player;
    }

    static Vector3 Car(Player player)
    {
        return player.Find("Car").transform.position;
    }

    static string Text(Player player, string label)
    {
        return player.Find(label).GetComponent<UILabel>().text;
    }

    StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance for each test, so each test reads only its own output.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(output);
    }

    [Fact]
    public void GameInfoTellsWhichIdIsSet()
    {
        // ReportScore records a score only while the application id is set, so the leaderboard
        // test relies on this.
        Assert.True(GameInfo.ApplicationIdInitialized());
        Assert.False(GameInfo.IosClientIdInitialized());
    }

    [Fact]
    public void LoadingOpensTheRaceAfterOneAndAHalfSeconds()
    {
        // 84 frames have passed, which is still before 1.5 s; the next 12 frames bring the total
        // to 96.
        var player = Play(0, "wait 1.4");
        Assert.Equal(0, Application.loadedLevel);
        player.Run("wait 0.2");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void MainMenuOpensItsMenusAndQuitsAfterAnAd()
    {
        var player = Play(1, "click Play");
        Assert.NotNull(player.Find("SelectionMenu"));
        Assert.Null(player.Find("MainMenu"));
        Assert.NotNull(Play(1, "click Settings").Find("SettingsMenu"));
        int ads = InterstitialAd.shown;
        Play(1, "click Exit");
        Assert.Equal(ads + 1, InterstitialAd.shown);
        Assert.True(Application.quit);
    }

    [Fact]
    public void HeldButtonsSteerAndSetTheSpeed()
    {
        // OnScreen is built hidden, so this checks that the race's Start shows it.
        Assert.NotNull(Play(2).Find("OnScreen"));
        Assert.True(Car(Play(2, "press Left", "press Right", "wait 0.5")).x < 0);
        Assert.True(Car(Play(2, "press Right", "wait 0.5")).x > 0);
        // The press line's one frame moves the car steerSpeed 3 × 1/60 = 0.05 to the left; after
        // the release, the car goes straight.
        Assert.Equal(-0.05f, Car(Play(2, "press Left", "release Left", "wait 0.5")).x, 0.001f);
        float normal = Car(Play(2, "wait 1")).z;
        Assert.True(Car(Play(2, "press Race", "wait 1")).z > normal);
        Assert.True(Car(Play(2, "press Brake", "wait 1")).z < normal);
        float bothHeld = Car(Play(2, "press Race", "press Brake", "wait 1")).z;
        Assert.Equal(Car(Play(2, "press Race", "press Race", "wait 1")).z, bothHeld);
        var player = Play(2, "wait 1.5");
        // The score is the whole units of z, and 1.5 s shows as "Time 1".
        Assert.Equal("Score " + (int)Car(player).z, Text(player, "ScoreLabel"));
        Assert.Equal("Time 1", Text(player, "TimeLabel"));
    }

    [Fact]
    public void EscapePausesTheRaceUntilResumed()
    {
        var player = Play(2, "wait 0.5", "key Escape");
        Assert.NotNull(player.Find("Pause"));
        var car = Car(player);
        player.Run("wait 1");
        Assert.Equal(car, Car(player));
        // 0.5 s of play, then 1 s paused, shows 0 whole seconds.
        Assert.Equal("Time 0", Text(player, "TimeLabel"));
        player.Run("click Resume");
        Assert.Null(player.Find("Pause"));
        player.Run("wait 1");
        Assert.True(Car(player).z > car.z);
        Assert.Equal("Time 1", Text(player, "TimeLabel"));
        player.Run("key Escape");
        player.Run("click PauseExit");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void CrashEndsInGameOverWithScoreLeaderboardAndEveryThirdAd()
    {
        // These are reset because earlier tests may have changed the shared values.
        AdsManager.AdGap = 0;
        PlayGamesPlatform.Instance.best.Clear();
        int ads = InterstitialAd.shown;
        var player = Play(2);
        for (int race = 1; race <= 3; race++)
        {
            player.Run("press Left");
            // The press frame moves the car 0.05 to the left; the 81st frame takes x to -4.05,
            // which is past roadHalfWidth 4, well within 84 frames.
            player.Run("wait 1.4");
            Assert.Equal(GamePlay.GameState.Crashing, player.Find("GamePlay").GetComponent<GamePlay>().gameState);
            // Substring(5) strips the "Time " prefix.
            string seconds = Text(player, "TimeLabel").Substring(5);
            int score = GameUI.Score;
            player.Run("key Escape");
            Assert.Null(player.Find("Pause"));
            // The game-over menu must not appear by 1.8 s after the crash, but must appear by 2 s.
            player.Run("wait 1.8");
            Assert.Null(player.Find("GameOverMenu"));
            player.Run("wait 0.2");
            Assert.Equal(score + " Score/" + seconds + " Secs", Text(player, "TotalScoreLabel"));
            Assert.All(new[] { "ScoreBar", "TimeBar", "OnScreen" }, name => Assert.Null(player.Find(name)));
            Assert.Equal(0, GameUI.Score);
            // Every race is identical, so the kept maximum equals this race's score.
            Assert.Equal(score, PlayGamesPlatform.Instance.best[GameLB.LeaderboardId]);
            player.Run("click LeaderBoard");
            Assert.EndsWith("best " + score, output.ToString().TrimEnd());
            // Integer division gives 0, 0 and 1 extra ads, so only the third game over shows one.
            Assert.Equal(ads + race / 3, InterstitialAd.shown);
            player.Run("click ReStart");
            Assert.Equal(0, Car(player).x);
        }
        // 4 s is enough to crash and then reach the game-over menu.
        Play(2, "press Left", "wait 4", "click Exit");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void ShareSendsAPngWithTheScoreAndSecondsOfTheRace()
    {
        // A fresh directory ensures that the only PNG found is the one this test makes.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        var player = Play(2, "press Left", "wait 1.5");
        string text = "This is my Score: " + GameUI.Score + " and Time: " + Text(player, "TimeLabel").Substring(5);
        player.Run("wait 2.1");
        player.Run("click Share");
        var png = File.ReadAllBytes(Directory.GetFiles(Application.persistentDataPath, "*.png")[0]);
        // The file must start with the eight-byte PNG signature.
        Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png[..8]);
        Assert.Contains("ACTION_SEND", output.ToString());
        Assert.Contains(text, output.ToString());
    }
}
