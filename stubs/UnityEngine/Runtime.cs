// Stand-in for the game engine, which these machines lack (not the engine's code): time, logging,
// input, immediate-mode labels and scene loading. The host (Host.cs) sets what they report.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float fixedDeltaTime => 0.02f;
        /// <summary>Each frame runs one fixed step.</summary>
        public static float deltaTime => fixedDeltaTime;
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        internal static bool quitCalled;

        public static void Quit() => quitCalled = true;
    }

    public enum KeyCode { A, D, S, W, Alpha1, Alpha2, Alpha3, Mouse0 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> wentDown = new HashSet<KeyCode>();

        /// <summary>In screen pixels; the host sets it.</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>"Horizontal" from A and D, "Vertical" from S and W: -1, 0 or 1.</summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? (held.Contains(KeyCode.D) ? 1 : 0) - (held.Contains(KeyCode.A) ? 1 : 0)
            : (held.Contains(KeyCode.W) ? 1 : 0) - (held.Contains(KeyCode.S) ? 1 : 0);

        /// <summary>True only on the frame the key goes down.</summary>
        public static bool GetKeyDown(KeyCode key) => wentDown.Contains(key);

        public static bool GetMouseButton(int button) => button == 0 && held.Contains(KeyCode.Mouse0);
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        internal static List<string> drawing = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style) => drawing.Add(text);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}

// Only there so that the scripts' usings resolve: a namespace exists for them once it holds a type.
namespace UnityEngine.UI
{
    static class Placeholder { }
}

namespace UnityEngine.Tilemaps
{
    static class Placeholder { }
}
