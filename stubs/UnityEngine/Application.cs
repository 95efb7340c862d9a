// Stand-in for UnityEngine.Application, Time, Input, Debug and Random, as the game calls them; time is PlayerLoop's simulated time.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum SystemLanguage { English, Russian }

    public static class Application
    {
        /// <summary>The environment variable that sets persistentDataPath (tests point it at a fresh folder).</summary>
        public const string DataPathVariable = "UNITY_PERSISTENT_DATA_PATH";

        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable(DataPathVariable);
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>From LANG: Russian for ru*, else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English; }
        }

        /// <summary>Ends the player loop after the current frame, once OnApplicationQuit has been sent.</summary>
        public static void Quit() { PlayerLoop.quitRequested = true; }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class Time
    {
        public static float time { get { return PlayerLoop.frame * PlayerLoop.FrameTime; } }

        public static float deltaTime { get { return PlayerLoop.FrameTime; } }
    }

    public static class Input
    {
        /// <summary>True during the frame after the player's "key" command.</summary>
        public static bool GetKeyDown(KeyCode key) { return PlayerLoop.KeyDown(key); }

        /// <summary>The player's commands reach the game through the event system; no mouse or finger touches the screen.</summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool GetMouseButtonDown(int button) { return false; }

        public static bool GetMouseButtonUp(int button) { return false; }

        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public static class Random
    {
        /// <summary>Seeded, so runs repeat exactly.</summary>
        static readonly System.Random random = new System.Random(1);

        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }
}
