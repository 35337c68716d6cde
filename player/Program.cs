// The start: builds the scenes, loads the first one and runs the frames from typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Register must run before LoadFirstScene so the scenes exist. A FormatException from a bad
    /// number, IndexOutOfRangeException from "mouse 5" or InvalidOperationException from
    /// words.Last() on a bare "slide" prints the help by running "?".
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadFirstScene();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            try { Run(line.Trim()); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidOperationException) { Run("?"); }
    }

    public static void Run(string line)
    {
        int space = line.IndexOf(' ');
        // Only the first space splits command from rest; words drop runs of spaces, so "slide My
        // Bar 0.5" gives bar "My Bar" and value 0.5.
        string command = space < 0 ? line : line.Substring(0, space), rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (command)
        {
            case "click":
                if (!Engine.Click(rest)) Console.WriteLine("no button " + rest);
                break;
            case "key":
                // Enum.TryParse is case-sensitive here, so key names must match KeyCode exactly,
                // such as Escape.
                if (Enum.TryParse(rest, out KeyCode key)) Press(new[] { key }, new int[0]);
                else Console.WriteLine("no key " + rest);
                break;
            case "point":
                var target = GameObject.Find(rest);
                // Only the pointer moves; no frame runs until a later command.
                if (target) Engine.mousePosition = Engine.WorldToScreenPoint(target.transform.position);
                else Console.WriteLine("no object " + rest);
                break;
            case "mouse":
                Engine.mousePosition = new Vector3(Number(words[0]), Number(words[1]), 0);
                break;
            case "press":
                Press(new KeyCode[0], new[] { words.Length > 0 ? int.Parse(words[0]) : 0 });
                break;
            case "scroll":
                Engine.SetInput(new KeyCode[0], new int[0], Number(rest));
                Engine.RunFrame();
                break;
            case "slide":
                string bar = string.Join(" ", words.Take(words.Length - 1));
                if (!Engine.SetScrollbar(bar, Number(words.Last()))) Console.WriteLine("no scrollbar " + bar);
                Engine.RunFrame();
                break;
            case "wait":
                // The frame count is seconds over deltaTime, rounded: wait 1 with a deltaTime of
                // 0.02 runs 50 frames; a negative time runs none, and quitting stops the loop
                // early.
                for (int i = (int)Math.Round(Number(rest) / Time.deltaTime); i > 0 && !Engine.quit; i--) Engine.RunFrame();
                break;
            case "show":
                if (rest == "") Show();
                else Show(rest);
                break;
            case "":
                break;
            default:
                Console.WriteLine("commands: click NAME, key KEY, point NAME, mouse X Y, press [0|1], scroll V, slide NAME V, wait S, show [NAME]");
                break;
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Press(KeyCode[] keys, int[] buttons)
    {
        Engine.SetInput(keys, buttons);
        Engine.RunFrame();
        if (!Engine.quit) Engine.RunFrame();
    }

    static void Show()
    {
        // FindObjectsOfType skips inactive objects, so labels on hidden panels are not listed.
        Console.WriteLine("in scene " + Application.loadedLevelName);
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine(text.name + ": " + text.text);
    }

    static void Show(string name)
    {
        // FindObjectsOfTypeAll includes inactive objects and the first match by name wins; many
        // objects share names such as Floor or Wall, and each prefab shares its field part's name.
        var go = Resources.FindObjectsOfTypeAll<GameObject>().FirstOrDefault(g => g.name == name);
        if (!go)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        Console.WriteLine(go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", at " + go.transform.position + ", turned " + go.transform.eulerAngles);
        var renderer = go.GetComponent<Renderer>();
        if (renderer) Console.WriteLine("  texture offset " + renderer.material.GetTextureOffset("_MainTex"));
        // DeclaredOnly lists the script's own public fields, not inherited ones.
        foreach (var script in go.GetComponents<MonoBehaviour>())
            foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                Console.WriteLine("  " + script.GetType().Name + "." + field.Name + " = " + Describe(field.GetValue(script)));
    }

    /// <summary>
    /// A field holding C# null fails the is test and prints empty, while a destroyed Unity object
    /// prints "null" through Unity's bool check.
    /// </summary>
    static string Describe(object value) =>
        value is UnityEngine.Object o ? (o ? o.name : "null") : value is Array a ? a.Length + " items" : Convert.ToString(value, CultureInfo.InvariantCulture);
}
