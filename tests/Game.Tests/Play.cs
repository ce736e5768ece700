// Test helper: loads the example's levels and prefabs afresh and drives them with its commands.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : System.IDisposable
{
    /// <summary>Starts the game from the loading level, through the title menu unless skipMenu.</summary>
    protected Play(bool skipMenu = false)
    {
        Engine.Reset();
        Engine.Output = null;
        GameManager.Reset();
        GameManager.playerKilled = false;
        Scenes.skipMenu = skipMenu;
        Scenes.Register();
        Engine.LoadLevel("loading");
        Engine.Step();
    }

    /// <summary>Skips the intro and the tutorial, and lets the player land: the player has control.</summary>
    protected void InGame()
    {
        Get<IntroCamera>("IntroCamera").skipIntro = true;
        Get<Tutorial>("Tutorial").tutorialOff = true;
        Wait(20);
    }

    /// <summary>A script that threw during the test fails it.</summary>
    public void Dispose() => Assert.DoesNotContain(Engine.Events, e => e.Contains(": error"));

    protected static void Run(params string[] commands) { foreach (var c in commands) Program.Run(c); }
    protected static void Wait(int frames) => Engine.Step(frames);
    /// <summary>Holds a button for some frames, then lets it go and runs one more frame.</summary>
    protected static void Press(string button, int frames = 2) { Run("press \"" + button + "\""); Wait(frames); Run("release \"" + button + "\""); Wait(1); }
    protected static void Stick(string axis, float value, int frames) { Run("axis \"" + axis + "\" " + value); Wait(frames); Run("axis \"" + axis + "\" 0"); }
    /// <summary>Instantiates a prefab as the game's scripts do.</summary>
    protected static GameObject Spawn(string prefab, float x, float y, float z) =>
        (GameObject)Object.Instantiate(Resources.Load("_Prefabs/" + prefab), new Vector3(x, y, z), Quaternion.identity);
    protected static Transform Hero => GameObject.Find("MainCharacter").transform;
    protected static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    protected static PlatformerController Player => Get<PlatformerController>("MainCharacter");
    protected static bool Logged(string text) => Engine.Events.Any(e => e.Substring(e.IndexOf(": ") + 2) == text);
    protected static int Count(string text) => Engine.Events.Count(e => e.Substring(e.IndexOf(": ") + 2) == text);
    protected static int Frame(string text) => int.Parse(Engine.Events.First(e => e.EndsWith(": " + text)).Split(' ', ':')[1]);
    protected static string[] Drawn() => Engine.Draws.Select(d => d.texture.name).ToArray();
}
