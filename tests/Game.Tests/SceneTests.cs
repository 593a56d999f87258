using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests : StandInTest
{
    /// <summary>
    /// Builds a ball tagged Player with the audio sources, joystick, score text and panels named by
    /// its fields. Every panel starts hidden except Goal_BG, so a test can see it being turned off.
    /// </summary>
    static Ball_2 OlderLevel(AudioClip[] clips)
    {
        var ballObject = new GameObject("Ball") { tag = "Player" };
        ballObject.AddComponent<AudioSource>();
        ballObject.AddComponent<SphereCollider>();
        var ball = ballObject.AddComponent<Ball_2>();
        ball.movementJoystick = Add<MovementJoystick>();
        ball.audiosoures2 = Add<AudioSource>();
        ball.audioclips = clips;
        Host.Set(ball, "goalsoccer", Add<Text>());
        foreach (var field in new[] { "pausemenu", "Start_UI", "gameoverpanel", "Loading_Next", "Winner" }) Host.Set(ball, field, Panel());
        Host.Set(ball, "Goal_BG", Panel(true));
        return ball;
    }

    /// <summary>
    /// Reads a private GameObject field, such as a panel, by name.
    /// </summary>
    static GameObject Get(object target, string field) => (GameObject)Private(target, field);

    [Fact]
    public void OlderBallRollsScoresAndStopsAtTheKeeper()
    {
        var clips = new[] { new AudioClip(), new AudioClip() };
        var ball = OlderLevel(clips);
        // After just over two seconds the start panel must be showing, and start() must then
        // return time to normal speed.
        Play(2.1f);
        Assert.True(Get(ball, "Start_UI").activeSelf);
        ball.start();
        Assert.Equal(1f, Time.timeScale);

        // A joystick at x 0.9 must make the ball move 0.3 units sideways per unit forward, so the
        // x/z ratio of one frame's movement is 0.3 to four places.
        ball.movementJoystick.joystickVec = new Vector2(0.9f, 0);
        var before = ball.transform.position;
        Host.Step(Frame);
        var moved = ball.transform.position - before;
        Assert.Equal(0.3f, moved.x / moved.z, 4);
        ball.movementJoystick.joystickVec = Vector2.zero;

        // A goal placed two units ahead is reached within a second and raises the label to one
        // goal.
        LevelScene.Goal(Z(ball) + 2);
        Play(1);
        Assert.Equal("1 : ﻞﮔ  ", ((Text)Private(ball, "goalsoccer")).text);
        // Hitting the keeper must play the second clip, show game over and hide the goal
        // background. A further second of play leaving z unchanged proves the ball has stopped.
        LevelScene.Keeper(Z(ball) + 2);
        Play(1);
        Assert.Same(clips[1], ball.audiosoures.clip);
        Assert.True(Get(ball, "gameoverpanel").activeSelf);
        Assert.False(Get(ball, "Goal_BG").activeSelf);
        float stoppedAt = Z(ball);
        Play(1);
        Assert.Equal(stoppedAt, Z(ball));
    }

    [Fact]
    public void OlderBallWinsAt50Goals()
    {
        var ball = OlderLevel(new AudioClip[2]);
        // Sets the private score straight to 50, so a single frame must show the Winner panel
        // without scoring 50 goals.
        Host.Set(ball, "score", 50);
        Host.Step(Frame);
        Assert.True(Get(ball, "Winner").activeSelf);
    }

    [Fact]
    public void OlderBallButtons()
    {
        // Starting at index 5, Next must load 6, and Home must then load 5.
        SceneManager.LoadScene(5);
        var ball = OlderLevel(new AudioClip[2]);
        // Pausing sets the time scale to 0.001 rather than 0; a second of play must then leave the
        // private speed unchanged to two places.
        float speed = (float)Private(ball, "speed");
        ball.Pause();
        Assert.Equal(0.001f, Time.timeScale);
        Play(1);
        Assert.Equal(speed, (float)Private(ball, "speed"), 2);
        ball.Resume();
        Assert.False(Get(ball, "pausemenu").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        ball.Next();
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
        ball.Home();
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);

        // A fresh ball is built because loading a scene clears the objects made before it.
        ball = OlderLevel(new AudioClip[2]);
        ball.loading_1();
        Assert.True(Get(ball, "Loading_Next").activeSelf);
        Play(2.1f);
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
        ball = OlderLevel(new AudioClip[2]);
        ball.restart();
        // restart reloads the scene, so no Player-tagged object may remain.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));
    }

    [Fact]
    public void CameraFollowsAtItsStartingOffset()
    {
        var scene = Level();
        // The offset is taken after Level has started the ball. It must hold after a second of
        // play, while the ball has moved more than 10 units forward.
        var offset = scene.camera.transform.position - scene.ball.transform.position;
        Play(1);
        Assert.Equal(offset, scene.camera.transform.position - scene.ball.transform.position);
        Assert.True(Z(scene.ball) > 10);
    }

    [Fact]
    public void KeeperSwingsBetweenItsPoints()
    {
        // A keeper at z 30 is watched for 400 frames, about 6.7 seconds, tracking the extreme x
        // values it reaches. It must reach -3 and 3 to one place and never leave z 30.
        var keeper = LevelScene.Keeper(30);
        float least = 0, most = 0;
        for (int frame = 0; frame < 400; frame++)
        {
            Host.Step(Frame);
            least = Math.Min(least, keeper.transform.position.x);
            most = Math.Max(most, keeper.transform.position.x);
            Assert.Equal(30, Z(keeper));
        }
        Assert.Equal(-3, least, 1);
        Assert.Equal(3, most, 1);
    }

    /// <summary>A street piece of T under its parent, three obstacle prefabs and the camera behind it.</summary>
    static (T street, Transform parent, GameObject camera, GameObject wayStart) Street<T>(int points) where T : Component, new()
    {
        // The prefabs are tagged Obstacle and parked at y -100; Spawned tells their copies apart
        // by the (Clone) suffix.
        var parent = new GameObject("Street").transform;
        var prefabs = new[] { "A", "B", "C" }.Select(name => new GameObject(name) { tag = "Obstacle" }).ToArray();
        foreach (var prefab in prefabs) prefab.transform.position = new Vector3(0, -100, 0);
        var spots = Enumerable.Range(0, points).Select(i => new GameObject("Point").transform).ToArray();
        for (int i = 0; i < points; i++)
        {
            spots[i].parent = parent;
            // x cycles through -2, 0 and 2 (i % 3 * 2 - 2) while z steps up from 20, so point 2
            // sits at (2, 0, 22).
            spots[i].position = new Vector3(i % 3 * 2 - 2, 0, 20 + i);
        }
        var wayStart = Panel(true);
        var street = Add<T>("points", spots, "prefabs", prefabs, "WayStart_Delete", wayStart);
        street.transform.parent = parent;
        street.gameObject.AddComponent<BoxCollider>().size = new Vector3(10, 10, 1);
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<BoxCollider>();
        camera.transform.position = new Vector3(0, 0, -10);
        return (street, parent, camera, wayStart);
    }

    static GameObject[] Spawned() => GameObject.FindGameObjectsWithTag("Obstacle").Where(o => o.name.EndsWith("(Clone)")).ToArray();

    [Fact]
    public void StreetRespawnsAheadWhenTheCameraReachesIt()
    {
        var (street, parent, camera, wayStart) = Street<DynamicStreet>(3);
        Host.Step(Frame);
        var first = Spawned();
        // On its first frame the street places one obstacle copy on each point, at z 20, 21 and
        // 22.
        Assert.Equal(new[] { 20f, 21f, 22f }, first.Select(o => o.transform.position.z));

        // At z 0 the camera overlaps the street's 10 x 10 x 1 collider. The street parent must
        // then move to z 120, the copies must respawn at z 140 to 142, the old copies must be gone
        // and WayStart_Delete must be hidden.
        camera.transform.position = new Vector3(0, 0, 0);
        Host.Step(Frame);
        Assert.Equal(120, parent.position.z);
        Assert.Equal(new[] { 140f, 141f, 142f }, Spawned().Select(o => o.transform.position.z));
        Assert.All(first, o => Assert.DoesNotContain(o, Spawned()));
        Assert.False(wayStart.activeSelf);
    }

    [Fact]
    public void SecondStreetLeavesSomePointsEmptyAndRampsItsSpeed()
    {
        var (street, parent, camera, wayStart) = Street<DynamicStreet_2>(30);
        Host.Step(Frame);
        // Thirty points holding between 1 and 29 copies proves that some points stay empty, and no
        // copy of the third prefab may appear.
        Assert.InRange(Spawned().Length, 1, 29);
        Assert.DoesNotContain(Spawned(), o => o.name == "C(Clone)");
        // Speed is 7.01 after one frame; with the time scale at 0.001, a further frame must leave
        // it unchanged to four places.
        Assert.Equal(7.01f, street.speed, 4);
        Time.timeScale = 0.001f;
        Host.Step(Frame);
        Assert.Equal(7.01f, street.speed, 4);

        camera.transform.position = new Vector3(0, 0, 0);
        Host.Step(Frame);
        Assert.Equal(120, parent.position.z);
        // After the respawn, every copy must sit at or beyond z 140.
        Assert.All(Spawned(), o => Assert.True(o.transform.position.z >= 140));
        Assert.False(wayStart.activeSelf);
    }

    [Fact]
    public void JoystickHelpShowsAfterItsDelayAndHides()
    {
        var help = Panel(true);
        // With First_Delay at 1 the help stays hidden on the first frame. After a second it shows
        // and slows time to 0.001, and Hide_Help must restore a time scale of 1.
        var helper = Add<Joystick_Use_Help>("Joysticke_Use_Help", help, "First_Delay", 1f);
        Host.Step(Frame);
        Assert.False(help.activeSelf);
        Play(1);
        Assert.True(help.activeSelf);
        Assert.Equal(0.001f, Time.timeScale);
        helper.Hide_Help();
        Assert.False(help.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CutsceneLoadsTheSceneItNamesAfterItsAnimation()
    {
        // Starting at index 3, the loading panel must show after the one-second animation with
        // LevelPassed set to 4, and index 5 must be active about two seconds later.
        SceneManager.LoadScene(3);
        var loading = Panel(true);
        Add<Cutscenes>("Loading_Next", loading, "Animation_Time", 1f, "Level_BuildIndex", 2);
        Host.Step(Frame);
        Assert.False(loading.activeSelf);
        Play(1);
        Assert.True(loading.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("LevelPassed"));
        Play(2.1f);
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheExampleScoresBothGoalsAndWins()
    {
        // Captures the entry point's console output, then puts the original writer back before the
        // asserts.
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        typeof(LevelScene).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        Console.SetOut(console);
        Assert.Contains("Goal label: 2 : ﻞﮔ", output.ToString());
        Assert.Contains("Winner: open", output.ToString());
    }
}
