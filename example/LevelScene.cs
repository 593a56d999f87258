/*
 * Builds in the stub host the objects of one level scene and links Ball's fields to them by name
 * with Host.Set. Host.Set throws MissingFieldException for any name Ball lacks. Panels and labels
 * are kept under the same names as the Ball fields they fill, so callers can read back what Ball
 * shows. Goal and Keeper add the things the ball runs into.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part for one level scene: the objects it holds, with the real scripts, their fields
/// linked as the scene file links them.
/// </summary>
public class LevelScene
{
    static readonly string[] PanelFields =
        { "pausemenu", "Start_UI", "gameoverpanel", "Loading", "Loading_Next", "Goal_BG", "Pause_BG", "Winner", "Lose_Continue" };
    static readonly string[] TextFields =
    {
        "goalsoccer", "ManyGoal", "LevelNumber", "LevelNumber_End", "LevelNumber_Win", "Bally_text", "Heart_Number",
        "Bally_Number_Lose", "Bally_Number_Win", "Heart_Lose_Continue_Text", "LoseText", "WinText"
    };

    public readonly Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
    public readonly Dictionary<string, Text> texts = new Dictionary<string, Text>();
    /// <summary>
    /// The tests expect index 0 on the ball's AudioSource after a goal and index 1 after the game
    /// ends.
    /// </summary>
    public readonly AudioClip[] clips = { new AudioClip(), new AudioClip() };
    public readonly Ball ball;
    public readonly SphereCollider ballCollider;
    public readonly MovementJoystick joystick;
    public readonly GameObject camera;

    public LevelScene(int levelNum, int scoreWin)
    {
        var ballObject = new GameObject("Ball") { tag = "Player" };
        ballObject.AddComponent<AudioSource>();
        ballCollider = ballObject.AddComponent<SphereCollider>();
        ball = ballObject.AddComponent<Ball>();
        joystick = new GameObject("Joystick").AddComponent<MovementJoystick>();
        camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 3, -6);
        Host.Set(camera.AddComponent<MainCamera>(), "maincharacter", ballObject);

        Host.Set(ball, "movementJoystick", joystick);
        // This second source sits on the camera, so GetComponent<AudioSource> on the ball still
        // finds the one added to the ball itself.
        Host.Set(ball, "audiosoures2", camera.AddComponent<AudioSource>());
        Host.Set(ball, "audioclips", clips);
        Host.Set(ball, "BallColider", ballCollider);
        Host.Set(ball, "Level_num", levelNum);
        Host.Set(ball, "ScoreWin", scoreWin);
        Host.Set(ball, "Rotate_Speed", 100);
        foreach (var field in PanelFields)
        {
            Host.Set(ball, field, panels[field] = new GameObject(field));
            // Only Goal_BG and Pause_BG start active, so any other panel being open means Ball
            // opened it.
            panels[field].SetActive(field.EndsWith("_BG"));
        }
        foreach (var field in TextFields) Host.Set(ball, field, texts[field] = new GameObject(field).AddComponent<Text>());
    }

    /// <summary>A trigger tagged "Goal" across the whole street, z ahead of the start.</summary>
    public static GameObject Goal(float z)
    {
        var goal = new GameObject("Goal") { tag = "Goal" };
        goal.transform.position = new Vector3(0, 0, z);
        var box = goal.AddComponent<BoxCollider>();
        // The ball collider's default radius is 0.5 and this box's half-depth is 0.5, so the
        // trigger fires once the ball's centre comes within 1 of z along the z axis.
        box.size = new Vector3(30, 2, 1);
        box.isTrigger = true;
        return goal;
    }

    /// <summary>A keeper tagged "goaler" that swings across the street at z.</summary>
    public static Goaler Keeper(float z)
    {
        var keeper = new GameObject("Goaler") { tag = "goaler" };
        // The box is not a trigger, so touching it sends OnCollisionEnter to the ball instead of
        // OnTriggerEnter.
        keeper.AddComponent<BoxCollider>().size = new Vector3(6, 2, 1);
        var goaler = keeper.AddComponent<Goaler>();
        goaler.points = new[] { new GameObject("Left").transform, new GameObject("Right").transform };
        goaler.points[0].position = new Vector3(-3, 0, z);
        goaler.points[1].position = new Vector3(3, 0, z);
        keeper.transform.position = goaler.points[0].position;
        return goaler;
    }
}
