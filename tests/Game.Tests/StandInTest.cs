using System.Reflection;
using Bazaar.Poolakey;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene, saved ints cleared, time at normal speed, the store unpaid.</summary>
public abstract class StandInTest
{
    protected const float Frame = 1f / 60;

    protected StandInTest()
    {
        SceneManager.LoadScene(1);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Payment.AcceptPurchases(false);
    }

    protected static void Play(float seconds)
    {
        for (float played = 0; played < seconds; played += Frame) Host.Step(Frame);
    }

    /// <summary>A level scene past its start panel, the player having pressed start.</summary>
    protected static LevelScene Level(int levelNum = 1, int scoreWin = 99)
    {
        var scene = new LevelScene(levelNum, scoreWin);
        Play(2.1f);
        scene.ball.start();
        return scene;
    }

    protected static float Z(Component component) => component.transform.position.z;

    /// <summary>A new object holding T, its fields set by name as the scene file would.</summary>
    protected static T Add<T>(params object[] fieldsAndValues) where T : Component, new()
    {
        var component = new GameObject(typeof(T).Name).AddComponent<T>();
        for (int i = 0; i < fieldsAndValues.Length; i += 2) Host.Set(component, (string)fieldsAndValues[i], fieldsAndValues[i + 1]);
        return component;
    }

    protected static GameObject Panel(bool active = false)
    {
        var panel = new GameObject("Panel");
        panel.SetActive(active);
        return panel;
    }

    protected static object Private(object target, string member) =>
        target.GetType().GetField(member, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
}
