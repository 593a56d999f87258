// Stand-in for the Unity engine: time, settings, saved ints and the console.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        /// <summary>The host's step times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        /// <summary>The sum of every deltaTime so far.</summary>
        public static float time { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        /// <summary>Stand-in only: the last address handed to OpenURL.</summary>
        public static string openedURL { get; set; }

        public static void OpenURL(string url)
        {
            openedURL = url;
            Debug.Log("OpenURL: " + url);
        }

        /// <summary>Sends OnApplicationQuit to every behaviour.</summary>
        public static void Quit() => Host.SendAll("OnApplicationQuit");
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    /// <summary>Ints kept in memory for as long as the process runs.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void Save() { }
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
