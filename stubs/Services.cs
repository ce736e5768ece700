// Stand-in for the Unity engine's static services (Time, Screen, Input, Debug, GUI, Application,
// Resources): state the host sets and reads, recorded rather than shown.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.time;
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Screen
    {
        public static int width => 1680;
        public static int height => 1050;
        public static bool showCursor { get; set; } = true;
        public static bool lockCursor { get; set; }
    }

    /// <summary>Buttons and axes the host sets; a change is seen from the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<string> pending = new HashSet<string>(), held = new HashSet<string>(), last = new HashSet<string>();
        static readonly Dictionary<string, float> pendingAxes = new Dictionary<string, float>(), axes = new Dictionary<string, float>();

        public static void SetButton(string name, bool down) { if (down) pending.Add(name); else pending.Remove(name); }
        public static void SetAxis(string name, float value) => pendingAxes[name] = value;

        internal static void NextFrame()
        {
            last.Clear(); last.UnionWith(held);
            held.Clear(); held.UnionWith(pending);
            axes.Clear();
            foreach (var a in pendingAxes) axes[a.Key] = a.Value;
        }

        internal static void Reset() { pending.Clear(); held.Clear(); last.Clear(); pendingAxes.Clear(); axes.Clear(); }

        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => held.Contains(name) && !last.Contains(name);
        public static bool GetButtonUp(string name) => !held.Contains(name) && last.Contains(name);
        /// <summary>An axis held as a button reads 1, as Unity's button axes do.</summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : held.Contains(name) ? 1 : 0;
        public static float GetAxisRaw(string name) => GetAxis(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString() ?? "Null");
        public static void LogError(object message) => Engine.Log("error: " + message);
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIStyle { }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }

        public static void DrawTexture(Rect position, Texture image) => DrawTexture(position, image, ScaleMode.StretchToFill, true);
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => DrawTexture(position, image, scaleMode, true);
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) => Engine.Draws.Add((image, position, color));
    }

    public static class Application
    {
        public static bool isLoadingLevel => false;
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.RequestLevel(name);

        public static void Quit()
        {
            Engine.Log("quit");
            Engine.quit = true;
        }
    }

    public static class Resources
    {
        /// <summary>The prefab the host registered for path, else a blank placeholder asset (missing art).</summary>
        public static Object Load(string path) => Engine.Resource(path);
    }
}
