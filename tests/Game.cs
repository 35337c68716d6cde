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
        // Cleared before the first scene, so the run starts without saves from earlier runs.
        PlayerPrefs.DeleteAll();
        Engine.LoadFirstScene();
        Wait(8);
    }

    // a scene loaded with only these saved values beside what the boot saved
    public static void Open(string scene, System.Action saved = null)
    {
        Boot();
        int languages = PlayerPrefs.GetInt("TotalLang");
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("TotalLang", languages);
        // Runs after the clear and before the load, so the scene starts with exactly these values.
        saved?.Invoke();
        Screen.SetResolution(1920, 1080, true);
        Application.LoadLevel(scene);
        Engine.RunFrame();
        Engine.RunFrame();
    }

    // the placeholder level with more on its field, as a level scene of its own
    public static void OpenLevelWith(string name, System.Action field)
    {
        Boot();
        // Each name is registered once; every later load runs the same builder again, placing a
        // new part.
        if (levels.Add(name)) Engine.RegisterScene(name, () => { Scenes.Level(); field(); });
        Open(name);
    }

    static GameObject placed;

    // a part on the ball's track at x = 2, the ball rolling into it from the left
    public static GameObject Roll(string name, System.Func<GameObject> part, float angle = 0)
    {
        // The angle is part of the scene name, so each turn of a part gets its own registered
        // scene.
        OpenLevelWith(name + angle, () => placed = part().At(2, 0, 0, angle));
        Run("click CloseDescription", "click Play");
        return placed;
    }

    // the player's level with a catapult on a free platform, turned 90 degrees `turns` times, and Play
    public static void Catapult(int platform, int turns)
    {
        Open("Level1");
        Run("click CloseDescription", "click OpenInventory", "click Catapult", "point Platform " + platform, "wait 0.1", "press");
        // "(Clone)" is the suffix Instantiate gives the placed copy; pointing at it and pressing
        // selects it, then each "press 1" turns it once.
        if (turns > 0) Run("point Field_Catapult_2(Clone)", "press");
        for (int i = 0; i < turns; i++) Run("press 1");
        Run("click Play");
    }

    static readonly System.Collections.Generic.HashSet<string> levels = new System.Collections.Generic.HashSet<string>();

    public static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    public static void Wait(float seconds) => Program.Run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));

    public static void WaitUntil(System.Func<bool> done, float seconds = 5)
    {
        // 50 frames per second of the limit; a condition still unmet then fails the test.
        for (int frames = (int)(seconds * 50); frames > 0 && !done(); frames--) Engine.RunFrame();
        Assert.True(done());
    }

    public static string Scene => Application.loadedLevelName;

    /// <summary>
    /// Includes inactive objects; First throws when no object has the name.
    /// </summary>
    public static GameObject Find(string name) => Resources.FindObjectsOfTypeAll<GameObject>().First(g => g.name == name);

    public static GameObject Child(GameObject root, string name) =>
        root.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;

    public static BallController Ball => Get<BallController>("Ball_Default");
}
