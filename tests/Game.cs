using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as the player does: its scenes, its commands, real frames.
public static class Game
{
    static bool booted;

    // scene 0 once per run (it parses the game's data), until the splash has gone
    static void Boot()
    {
        if (booted) return;
        booted = true;
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Engine.LoadFirstScene();
        Wait(8);
    }

    public static void Open(string scene)
    {
        Boot();
        PlayerPrefs.DeleteAll();
        Application.LoadLevel(scene);
        Engine.RunFrame();
        Engine.RunFrame();
    }

    public static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    public static void Wait(float seconds) => Program.Run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));

    public static string Scene => Application.loadedLevelName;

    public static GameObject Object(string name) => Resources.FindObjectsOfTypeAll<GameObject>().First(g => g.name == name);

    public static T Get<T>(string name) => Object(name).GetComponent<T>();

    public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;

    public static BallController Ball => Get<BallController>("Ball_Default");
}
