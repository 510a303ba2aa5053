// Stand-in for the UnityEngine game engine API (not available here): Time, Application (the platform
// is Android, the game's own), RuntimePlatform, Screen, Debug (lines on Console.Out), TextAsset, the
// HideInInspector attribute, and the UnityEngine.SceneManagement namespace.
using System;

namespace UnityEngine
{
    /// <summary>Advanced by EngineLoop.Step, a fixed 1/60 s a frame.</summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = EngineLoop.FrameTime;
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        /// <summary>The game is an Android game: its ad units and store links are Android's.</summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static void OpenURL(string url)
        {
            Console.Out.WriteLine("OpenURL: " + url);
        }
    }

    /// <summary>A 16:9 screen of 1280x720 pixels.</summary>
    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(Text(message));
        }

        public static void LogWarning(object message)
        {
            Console.Out.WriteLine("Warning: " + Text(message));
        }

        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }

    public class TextAsset : Object
    {
        readonly string content;

        public TextAsset(string text)
        {
            content = text;
        }

        public string text
        {
            get { return content; }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    // Only here so that the namespace UnityEngine.SceneManagement exists (the game imports it).
    public static class SceneManager
    {
    }
}
