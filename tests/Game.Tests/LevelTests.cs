/*
 * xUnit tests that build a LevelScene, step the stub host frame by frame and check what Ball shows
 * and saves. They cover labels, forward speed and steering, the street's edges, goals and wins,
 * and the keeper's lose-or-continue choice with its heart cost and refill times. They also cover
 * pause, quality and the scene each button loads. PlayerPrefs values are set before the scene is
 * built, because the first Host.Step runs Ball's Start before its first Update.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : StandInTest
{
    static void RollIntoKeeper(LevelScene scene)
    {
        // The keeper's box collider is solid, so the hit reaches Ball as OnCollisionEnter.
        LevelScene.Keeper(Z(scene.ball) + 2);
        Play(1);
    }

    [Theory]
    [InlineData(0, 3f)]
    [InlineData(1, 6f)]
    [InlineData(2, 9f)]
    [InlineData(3, 13f)]
    public void StartSetsTheLabelsAndSpeedThenShowsTheStartPanel(int speedLevel, float speed)
    {
        // Both values are set before the first step runs Ball's Start, after which the labels and
        // speed are checked against them.
        PlayerPrefs.SetInt("Bally", 7);
        PlayerPrefs.SetInt("SpeedLevel", speedLevel);
        var scene = new LevelScene(12, 5);
        Host.Step(Frame);

        Assert.Equal("ﻞﮔ ﺎﺗ 5 : ﻑﺪﻫ", scene.texts["ManyGoal"].text);
        foreach (var label in new[] { "LevelNumber", "LevelNumber_End", "LevelNumber_Win" })
            Assert.Equal("12 ﻪﻠﺣﺮﻣ", scene.texts[label].text);
        Assert.Equal("7", scene.texts["Bally_text"].text);
        Assert.Contains(scene.texts["LoseText"].text, (string[])Private(scene.ball, "LoseTextBox"));
        Assert.Contains(scene.texts["WinText"].text, (string[])Private(scene.ball, "WinTextBox"));
        // The first frame's forward move is speed times Frame; SpeedLevel 3, for example, gives 13
        // times Frame, checked to 4 decimals.
        Assert.Equal(speed * Frame, Z(scene.ball), 4);

        Play(2.1f);
        Assert.True(scene.panels["Start_UI"].activeSelf);
        // Host.Step multiplies each frame's deltaTime by timeScale, so at 0.001 a step advances
        // Time.time by a thousandth of Frame.
        Assert.Equal(0.001f, Time.timeScale);
        scene.ball.start();
        Assert.False(scene.panels["Start_UI"].activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Level47WritesItsOwnLevelText()
    {
        var scene = new LevelScene(47, 5);
        Host.Step(Frame);
        // Level 47 gets a fixed label with a second line rather than one built from 47.
        Assert.Equal("33 ﻪﻠﺣﺮﻣ \r\n(ﯽﺸﯾﺎﻤﻧ)", scene.texts["LevelNumber_Win"].text);
    }

    [Fact]
    public void BallRollsForwardSteersByJoystickAndSpeedsUp()
    {
        PlayerPrefs.SetInt("Heart", 4);
        var scene = Level();
        var start = scene.ball.transform.position;
        // A sideways value of 0.9 makes each frame's move 0.3 units across per unit forward.
        scene.joystick.joystickVec = new Vector2(0.9f, 0);
        Host.Step(Frame);
        var first = scene.ball.transform.position - start;
        Host.Step(Frame);
        var second = scene.ball.transform.position - start - first;

        Assert.Equal(0.3f, first.x / first.z, 4);
        // After one frame the stick's x reads 0, yet the second frame still steers at 0.3.
        Assert.Equal(0f, scene.joystick.joystickVec.x);
        Assert.Equal(0.3f, second.x / second.z, 4);
        // The second forward step is 0.01 times Frame longer than the first, so speed rose by 0.01
        // in one frame.
        Assert.Equal(0.01f * Frame, second.z - first.z, 5);
        Assert.Equal("4", scene.texts["Heart_Number"].text);
    }

    [Theory]
    [InlineData(20, 5.4f, 4.5f)]
    [InlineData(20, -6f, -5f)]
    [InlineData(21, 6f, 6f)]
    [InlineData(21, 10.6f, 9f)]
    [InlineData(21, -10.5f, -9f)]
    public void CrossingTheStreetsEdgeSnapsTheBallBack(int levelNum, float x, float snapped)
    {
        // Level 20 pulls 5.4 back to 4.5 and −6 to −5, while level 21 leaves 6 alone but pulls
        // 10.6 to 9 and −10.5 to −9. A single step must give the exact value.
        var scene = new LevelScene(levelNum, 5);
        scene.ball.transform.position = new Vector3(x, 0, 0);
        Host.Step(Frame);
        Assert.Equal(snapped, scene.ball.transform.position.x);
    }

    [Fact]
    public void DraggingTheJoystickSteersTheBall()
    {
        var scene = Level();
        scene.joystick.PointerDown(new PointerEventData { position = new Vector2(100, 100) });
        scene.joystick.Drag(new PointerEventData { position = new Vector2(300, 100) });
        // Drag normalizes the 200-pixel offset, so any rightward drag gives x 1.
        Assert.Equal(1f, scene.joystick.joystickVec.x);
        Host.Step(Frame);
        Assert.True(scene.ball.transform.position.x > 0);

        scene.joystick.Drag(new PointerEventData { position = new Vector2(300, 100) });
        scene.joystick.PointerUp(new PointerEventData { position = new Vector2(300, 100) });
        Assert.Equal(0f, scene.joystick.joystickVec.x);
    }

    [Fact]
    public void RollingIntoAGoalCountsOneGoal()
    {
        var scene = Level();
        LevelScene.Goal(Z(scene.ball) + 2);
        Play(1.5f);
        Assert.Equal("1 : ﻞﮔ  ", scene.texts["goalsoccer"].text);
        Assert.Same(scene.clips[0], scene.ball.GetComponent<AudioSource>().clip);
        // The stub's isPlaying stays true until Stop, so this only shows that Play was called with
        // clip 0 set.
        Assert.True(scene.ball.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ReachingScoreWinOpensWinnerAndPaysTheScore()
    {
        PlayerPrefs.SetInt("Bally", 10);
        // ScoreWin is 1, so the first goal wins.
        var scene = Level(1, 1);
        LevelScene.Goal(Z(scene.ball) + 2);
        Play(1.5f);
        float stoppedAt = Z(scene.ball);
        Play(1);

        Assert.True(scene.panels["Winner"].activeSelf);
        Assert.Equal("+1", scene.texts["Bally_Number_Win"].text);
        // The win pays the score into Bally: 10 + 1 = 11.
        Assert.Equal(11, PlayerPrefs.GetInt("Bally"));
        // The ball's position no longer changes after the win.
        Assert.Equal(stoppedAt, Z(scene.ball));
    }

    [Fact]
    public void Level40At45GoalsLoadsTheNextLevel5SecondsLater()
    {
        var scene = Level(40, 45);
        // The score is set straight to ScoreWin, so no goal is needed.
        scene.ball.score = 45;
        Play(4.9f);
        Assert.False(scene.panels["Loading_Next"].activeSelf);
        // Loading_Next opens between 4.9 and 5.1 seconds of play, and build index 2 is active no
        // more than 2.1 seconds after that.
        Play(0.2f);
        Assert.True(scene.panels["Loading_Next"].activeSelf);
        Play(2.1f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void HittingTheKeeperOffersAContinueThenEndsTheGame()
    {
        PlayerPrefs.SetInt("Heart", 5);
        var scene = Level();
        // A score of 3 is expected to cost 1 heart.
        scene.ball.score = 3;
        RollIntoKeeper(scene);
        float stoppedAt = Z(scene.ball);
        Assert.True(scene.panels["Lose_Continue"].activeSelf);
        Assert.Equal("-1", scene.texts["Heart_Lose_Continue_Text"].text);

        // Nobody answers the continue panel, so within 3.1 seconds the game ends. At that point
        // clip 1 is set, the score of 3 is paid into Bally, and hearts drop from 5 to 4.
        Play(3.1f);
        Assert.Equal(stoppedAt, Z(scene.ball));
        Assert.False(scene.panels["Lose_Continue"].activeSelf);
        Assert.True(scene.panels["gameoverpanel"].activeSelf);
        Assert.Same(scene.clips[1], scene.ball.GetComponent<AudioSource>().clip);
        Assert.Equal("+3", scene.texts["Bally_Number_Lose"].text);
        Assert.Equal(3, PlayerPrefs.GetInt("Bally"));
        Assert.Equal(4, PlayerPrefs.GetInt("Heart"));
        // The first heart spent fills refill slot Minute_1 at StartTime plus 15.
        Assert.Equal(PlayerPrefs.GetInt("StartTime") + 15, PlayerPrefs.GetInt("Minute_1"));
    }

    [Theory]
    [InlineData(9, "-1")]
    [InlineData(10, "-2")]
    [InlineData(20, "-3")]
    [InlineData(30, "-5")]
    [InlineData(40, "-10")]
    public void TheContinueCostGrowsWithTheScore(int score, string cost)
    {
        // Scores 9 and 10 sit either side of the first step in cost, from 1 heart to 2, while
        // scores 20, 30 and 40 cost 3, 5 and 10.
        var scene = Level();
        scene.ball.score = score;
        RollIntoKeeper(scene);
        Assert.Equal(cost, scene.texts["Heart_Lose_Continue_Text"].text);
    }

    [Fact]
    public void GameOverFillsTheNextRefillSlot15MinutesAfterTheOneBefore()
    {
        PlayerPrefs.SetInt("Heart", 4);
        // With 4 hearts, slot 1 is already taken at 500, so the heart spent now fills Minute_2 at
        // 500 + 15 = 515.
        PlayerPrefs.SetInt("Minute_1", 500);
        var scene = Level();
        RollIntoKeeper(scene);
        Play(3.1f);
        Assert.Equal(3, PlayerPrefs.GetInt("Heart"));
        Assert.Equal(515, PlayerPrefs.GetInt("Minute_2"));
    }

    [Fact]
    public void Level47EndsWithoutChargingAHeart()
    {
        PlayerPrefs.SetInt("Heart", 5);
        var scene = Level(47, 5);
        RollIntoKeeper(scene);
        Play(3.1f);
        Assert.True(scene.panels["gameoverpanel"].activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("Heart"));
    }

    [Fact]
    public void ContinuingPaysTheCostAndRollsOnWithTheColliderOffFor3Seconds()
    {
        PlayerPrefs.SetInt("Heart", 2);
        var scene = Level();
        // A score of 10 costs 2 hearts, exactly the 2 held.
        scene.ball.score = 10;
        RollIntoKeeper(scene);
        scene.ball.Lose_Continue_Button_Select();

        Assert.Equal(0, PlayerPrefs.GetInt("Heart"));
        Assert.Equal(PlayerPrefs.GetInt("StartTime") + 15, PlayerPrefs.GetInt("Minute_1"));
        // Each heart spent takes the next refill slot, 15 after the one before.
        Assert.Equal(PlayerPrefs.GetInt("Minute_1") + 15, PlayerPrefs.GetInt("Minute_2"));
        Assert.False(scene.panels["Lose_Continue"].activeSelf);
        // Host's physics step leaves out disabled colliders, so the ball passes through things
        // until its collider is enabled again.
        Assert.False(scene.ballCollider.enabled);
        float continuedAt = Z(scene.ball);
        Play(3.1f);
        Assert.True(Z(scene.ball) > continuedAt + 5);
        Assert.True(scene.ballCollider.enabled);
        Assert.False(scene.panels["gameoverpanel"].activeSelf);

        // A second hit with no hearts left ends the game, and the heart count stays at 0.
        RollIntoKeeper(scene);
        Play(3.1f);
        Assert.True(scene.panels["gameoverpanel"].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Heart"));
    }

    [Fact]
    public void ContinuingWithTooFewHeartsChangesNothingAndTimesOut()
    {
        PlayerPrefs.SetInt("Heart", 1);
        var scene = Level();
        scene.ball.score = 10;
        RollIntoKeeper(scene);
        // One heart is short of the cost of 2, so the press changes nothing and the panel times
        // out.
        scene.ball.Lose_Continue_Button_Select();
        Assert.Equal(1, PlayerPrefs.GetInt("Heart"));
        Assert.True(scene.panels["Lose_Continue"].activeSelf);
        Play(3.1f);
        Assert.True(scene.panels["gameoverpanel"].activeSelf);
    }

    [Fact]
    public void TheFirstLevelContinuesForFree()
    {
        var scene = Level(47, 5);
        RollIntoKeeper(scene);
        // The first level's continue spends nothing: Heart stays 0 and play goes on.
        scene.ball.Lose_Continue_Button_Select_First_Level();
        Play(3.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("Heart"));
        Assert.False(scene.panels["gameoverpanel"].activeSelf);
    }

    [Fact]
    public void PauseSlowsTimeAndResumeRestoresIt()
    {
        var scene = Level();
        float speed = (float)Private(scene.ball, "speed");
        scene.ball.Pause();
        Assert.True(scene.panels["pausemenu"].activeSelf);
        Assert.Equal(0.001f, Time.timeScale);
        Play(1);
        // Speed is expected to be unchanged, to 2 decimals, after a second of paused play.
        Assert.Equal(speed, (float)Private(scene.ball, "speed"), 2);
        scene.ball.Resume();
        Assert.False(scene.panels["pausemenu"].activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Theory]
    [InlineData(1, "restart", 5)]
    [InlineData(0, "restart", 0)]
    [InlineData(0, "restart_First_Level_Game", 5)]
    public void RestartReloadsWithHeartsLeftElseGoesHome(int hearts, string button, int scene)
    {
        SceneManager.LoadScene(5);
        PlayerPrefs.SetInt("Heart", hearts);
        var level = Level();
        typeof(Ball).GetMethod(button).Invoke(level.ball, null);
        Assert.Equal(scene == 0, level.panels["Loading_Next"].activeSelf);
        // The stub's LoadScene destroys every object at once, so having no Player-tagged object
        // left means the reload already ran. Going home instead opens Loading_Next and keeps the
        // ball for now.
        Assert.Equal(scene != 0, GameObject.FindGameObjectsWithTag("Player").Length == 0);
        Play(2.1f);
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Loading1RaisesLevelPassedAndMovesOn()
    {
        SceneManager.LoadScene(5);
        var scene = Level();
        scene.ball.loading_1();
        Assert.True(scene.panels["Loading_Next"].activeSelf);
        Assert.Equal(6, PlayerPrefs.GetInt("LevelPassed"));
        Play(2.1f);
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
    }

    [Theory]
    [InlineData("Home", 0)]
    [InlineData("Next", 21)]
    [InlineData("Next_Cutscene_2", 37)]
    [InlineData("Next_Cutscene_3", 33)]
    [InlineData("Next_Cutscene_4", 29)]
    [InlineData("Next_Cutscene_5", 25)]
    [InlineData("loading_Cutscene_2", 37)]
    [InlineData("loading_Cutscene_3", 33)]
    [InlineData("loading_Home", 0)]
    [InlineData("loading_FirstLevel_To_MainMenu", 0)]
    public void SceneButtonsMoveToTheirScene(string button, int scene)
    {
        // Starting from index 20, Next goes to 21, and the other buttons go to fixed indices.
        SceneManager.LoadScene(20);
        var level = Level();
        typeof(Ball).GetMethod(button).Invoke(level.ball, null);
        Play(2.1f);
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        // Only loading_FirstLevel_To_MainMenu is expected to set First_Level to 1.
        Assert.Equal(button == "loading_FirstLevel_To_MainMenu" ? 1 : 0, PlayerPrefs.GetInt("First_Level"));
    }

    [Fact]
    public void QualityButtonsSetTheLevel()
    {
        var scene = Level();
        scene.ball.High();
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        scene.ball.Low();
        Assert.Equal(0, QualitySettings.GetQualityLevel());
    }
}
