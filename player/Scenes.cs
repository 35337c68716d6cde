// The game's scenes, built in code where Unity would load them from scene files.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// Register and World1 both count to this, so level scenes and map buttons stay in step.
    /// </summary>
    public const int Levels = 115;

    public static void Register()
    {
        // Layer 9 is the layer the field's free platforms use.
        Engine.SetLayer(9, "Platforms");
        Engine.SetDisplayModes(new Resolution { width = 1024, height = 768 }, new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1920, height = 1080 });
        Engine.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        // The prefabs are made before any scene because each level's Inventory reads Parts.Prefabs
        // while being built.
        Parts.MakePrefabs();
        Engine.RegisterScene("SplashScreen", SplashScreen);
        Engine.RegisterScene("GameScreen", GameScreen);
        Engine.RegisterScene("StartScreen", StartScreen);
        Engine.RegisterScene("SettingMenu", SettingMenu);
        Engine.RegisterScene("World1", World1);
        Engine.RegisterScene("Credit", Credit);
        // All these names map to one method, so every level builds the same scene.
        for (int i = 1; i <= Levels; i++)
            Engine.RegisterScene("Level" + i, Level);
    }

    static void SplashScreen()
    {
        var camera = Make("Main Camera", tag: "MainCamera");
        camera.Add<Camera>();
        camera.Add<AudioListener>();
        camera.Add<GUILayer>();
        var csv = Make("CSVParsing").Add<CSVParsing>();
        // Resources.Load returns null when nothing is found, and the as cast gives null for an
        // asset that is not a TextAsset.
        csv.csvFile = Resources.Load("Language") as TextAsset;
        csv.soundCSVFile = Resources.Load("Sounds") as TextAsset;
        var splash = Make("SplashScreen").Add<SplashScreen>();
        splash.levelToLoad = "GameScreen";
        // The four blank logos match their names' aspect ratios, such as 512 by 288 for 16:9 and
        // 500 by 400 for 5:4.
        splash.splashLogo16_9 = new Texture2D(512, 288);
        splash.splashLogo16_10 = new Texture2D(512, 320);
        splash.splashLogo5_4 = new Texture2D(500, 400);
        splash.splashLogo4_3 = new Texture2D(512, 384);
    }

    static void GameScreen()
    {
        // The fade panel has no parent, so it stays at the scene root, with a black Image beside
        // FadInOut.
        var fade = Panel("Fade");
        fade.Add<Image>().color = Color.black;
        fade.Add<FadInOut>();
    }

    /// <summary>
    /// Every button here calls a script on the UIManager object, and only the exit dialog is built
    /// hidden.
    /// </summary>
    static void StartScreen()
    {
        var ui = Make("UIManager");
        var start = ui.Add<StartGameScript>();
        var language = ui.Add<StartScreenLanguage>();
        var title = ui.Add<TilteScreenController>();
        var clear = ui.Add<ClearPredata>();
        start.levelText = Label("LevelName", ui);
        var music = Make("BackGroundMusic");
        music.Audio();
        music.Add<BackGroundMusicController>();
        var fade = Make("Fade").Add<FaddingScene>();
        // A 1 by 1 texture is the fade's blank image.
        fade.fadeOutTexture = new Texture2D(1, 1);
        fade.fadeSpeed = 0.8f;

        var main = Panel("MainPanel", ui);
        title.Panel = main;
        Button("Play", main, start.StartFirstLevel);
        Button("Setting", main, start.OpenSetting);
        Button("Credit", main, start.OpenCredit);
        Button("Exit", main, title.QuitButton);
        Button("ClearData", main, clear.ClearData);
        language.play = Label("PlayText", main);
        language.setting = Label("SettingText", main);
        language.Credit = Label("CreditText", main);
        language.ExitButton = Label("ExitText", main);

        var sure = Dialog("SureToWantExit", ui, "Exit", "Yes", title.YesButton, "No", title.NoButton, out title.suretoWantExit);
        (language.SureToHeader, language.SureToHeaderContent, language.Yes, language.No) = (sure[0], sure[1], sure[2], sure[3]);
    }

    // an are-you-sure panel, hidden: its title, content, yes and no texts
    static Text[] Dialog(string name, GameObject parent, string topic, string yes, System.Action onYes, string no, System.Action onNo, out GameObject panel)
    {
        // Buttons take the yes and no names and labels the topic's: topic Exit with Yes and No
        // gives ExitTitle, ExitContent, YesText and NoText. The panel is hidden only after all six
        // children exist, and callers rely on the returned order.
        panel = Panel(name, parent);
        Button(yes, panel, onYes);
        Button(no, panel, onNo);
        var texts = new[] { Label(topic + "Title", panel), Label(topic + "Content", panel), Label(yes + "Text", panel), Label(no + "Text", panel) };
        panel.Hidden();
        return texts;
    }

    /// <summary>
    /// This standalone menu closes through its own SettingController, while levels pass
    /// StartGameScript's close instead.
    /// </summary>
    static void SettingMenu()
    {
        var menu = Make("SettingMenu");
        menu.Add<ResolutionScript>();
        var settings = menu.Add<SettingController>();
        Settings(settings, menu, settings.CloseSettingMenu);
    }

    // the settings panel, in the setting menu and in every level
    static void Settings(SettingController settings, GameObject panel, System.Action close)
    {
        // Settings only fills the panel it is given; the caller chooses the close action and
        // whether the panel is hidden.
        settings.Options = Label("Options", panel);
        settings.Language = Label("LanguageLabel", panel);
        settings.LanguageText = Label("LanguageText", panel);
        settings.quality1 = Label("QualityLabel", panel);
        settings.QualityText = Label("QualityText", panel);
        settings.Resol = Label("ResolutionLabel", panel);
        settings.ResolText = Label("ResolutionText", panel);
        settings.sound = Label("MusicLabel", panel);
        settings.Voice = Label("VoiceLabel", panel);
        settings.sbMusic = Slider("Music", panel, settings.MusicScrollBar);
        settings.sbVoice = Slider("Voice", panel, settings.VoiceScrollBar);
        Button("NextLanguage", panel, settings.NextLanguage);
        Button("PreviousLanguage", panel, settings.PreviousLanguage);
        Button("NextQuality", panel, settings.NextQuality);
        Button("PreviousQuality", panel, settings.PreviousQuality);
        Button("NextResolution", panel, settings.NextResol);
        Button("PreviousResolution", panel, settings.PreviousResol);
        Button("Close", panel, close);
    }

    static void World1()
    {
        // The map object holds the lock and select scripts, and the buttons and locks go under its
        // ScrollView child.
        var map = Make("LevelMap");
        map.Add<LevelLock>();
        var select = map.Add<LevelSelectScript>();
        select.finsih = new Sprite { name = "Finished" };
        var view = Panel("ScrollView", map);
        view.Add<ScrollRect>();
        for (int i = 1; i <= Levels; i++)
        {
            string number = i.ToString();
            // number is copied per pass because the lambdas run later; capturing the shared for
            // variable i would give every button 116. Buttons sit 100 apart on x, level 115 at
            // 11500.
            Button("Level " + i, view, () => select.Selectlevel(number)).gameObject.Place(i * 100, 0, 80, 80);
            // A lock image of the same size covers every button but level 1's.
            if (i > 1) Panel("LockedLevel " + i, view).Place(i * 100, 0, 80, 80).Add<Image>();
        }
    }

    static void Credit()
    {
        // The credit texts and the back button are all direct children of one Credits object.
        var credits = Make("Credits");
        var text = credits.Add<CreditMenuScript>();
        var back = credits.Add<CreditController>();
        text.IdeaText = Label("IdeaText", credits);
        text.ExecutiveProducerText = Label("ExecutiveProducerText", credits);
        text.ProgrammingText = Label("ProgrammingText", credits);
        text.GraphicsText = Label("GraphicsText", credits);
        text.AnimationsText = Label("AnimationsText", credits);
        text.Sound_Music = Label("SoundMusicText", credits);
        Button("Back", credits, back.OpenStartScreenMenu);
    }
}
