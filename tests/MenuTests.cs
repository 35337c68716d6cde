/*
 * Tests the screens around the levels: the splash and intro, the start screen with its play, exit,
 * clear-data and credit buttons, the settings, and the World1 level map. Each test opens its scene
 * through Game.Open, sometimes after saving values, and drives it with clicks, keys, sliders and
 * waits of real frames. It then checks the loaded scene, the UI texts, the saved values and audio
 * or screen state. The splash test reads the language count and the parsed sound list right after
 * the two frames Open runs.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void SplashLoadsTheDataThenGameScreenAndRemovesItself()
    {
        Open("SplashScreen");
        Assert.Equal(2, PlayerPrefs.GetInt("TotalLang"));
        Assert.Equal("Goal", CSVParsing.soundList[16]);
        // The splash is still up at 3 seconds and GameScreen is loaded by 4. The splash object
        // lives on into GameScreen and is gone four seconds later, leaving no main camera.
        Wait(3);
        Assert.Equal("SplashScreen", Scene);
        Wait(1);
        Assert.Equal("GameScreen", Scene);
        Assert.NotNull(Object.FindObjectOfType<SplashScreen>());
        Wait(4);
        Assert.Null(Object.FindObjectOfType<SplashScreen>());
        Assert.Null(Camera.main);
    }

    [Fact]
    public void EscapeSkipsTheSplashAndAPressTheIntro()
    {
        Open("SplashScreen");
        // Escape skips the splash straight to GameScreen. After 8 seconds, a press leaves the
        // intro for StartScreen.
        Run("key Escape");
        Assert.Equal("GameScreen", Scene);
        Wait(8);
        Run("press");
        Assert.Equal("StartScreen", Scene);
    }

    [Fact]
    public void IntroFadesToClearThenStartScreen()
    {
        Open("GameScreen");
        // Six seconds in, the fade image is partly clear, with alpha between 0.05 and 1. By eleven
        // seconds the intro has ended in StartScreen.
        Wait(6);
        float alpha = Get<Image>("Fade").color.a;
        Assert.True(alpha < 1 && alpha > 0.05f);
        Wait(5);
        Assert.Equal("StartScreen", Scene);
    }

    [Fact]
    public void StartScreenShowsTheSavedLanguageMusicAndFade()
    {
        // With language 2 and music volume 0.4 saved, the start screen shows that language, plays
        // music at volume 0.4 and finishes its fade. The fade is checked through the private alpha
        // field, read by reflection.
        Open("StartScreen", () => { PlayerPrefs.SetInt("LanguageIteam", 2); PlayerPrefs.SetFloat("MusicVolume", 0.4f); });
        Wait(2);
        Assert.Equal("플레이", Text("PlayText"));
        Assert.Equal("종료", Text("ExitText"));
        Assert.True(Get<AudioSource>("BackGroundMusic").isPlaying);
        Assert.Equal(0.4f, AudioListener.volume);
        var fade = Object.FindObjectOfType<FaddingScene>();
        Assert.Equal(0f, typeof(FaddingScene).GetField("alpha", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fade));
    }

    [Fact]
    public void PlayOpensLevel1OrTheLastUnlockedLevel()
    {
        Open("StartScreen");
        Run("click Play");
        Assert.Equal("Level1", Scene);
        // With no LastLevel saved, Play opens Level1. A saved LastLevel opens that level instead.
        Open("StartScreen", () => PlayerPrefs.SetString("LastLevel", "Level7"));
        Run("click Play");
        Assert.Equal("Level7", Scene);
    }

    [Fact]
    public void ExitAsksThenNoReturnsAndYesQuits()
    {
        Open("StartScreen");
        Run("click Exit");
        Assert.True(Find("SureToWantExit").activeSelf);
        Assert.False(Find("MainPanel").activeSelf);
        Run("click No");
        Assert.True(Find("MainPanel").activeSelf);
        Run("click Exit", "click Yes");
        // The shared quit flag is read and reset before the assertion, so a failure can't leave it
        // set for later tests.
        bool quit = Engine.quit;
        Engine.quit = false;
        Assert.True(quit);
    }

    [Fact]
    public void ClearDataRemovesEverySavedValue()
    {
        Open("StartScreen", () => PlayerPrefs.SetString("LastLevel", "Level7"));
        Run("click ClearData");
        // Clearing data removes even TotalLang, which Open otherwise keeps.
        Assert.False(PlayerPrefs.HasKey("LastLevel"));
        Assert.False(PlayerPrefs.HasKey("TotalLang"));
    }

    [Fact]
    public void CreditsShowTheirTextsAndReturn()
    {
        Open("StartScreen", () => PlayerPrefs.SetInt("LanguageIteam", 2));
        Run("click Credit", "wait 0.1");
        Assert.Equal("Credit", Scene);
        Assert.Equal("아이디어", Text("IdeaText"));
        // Both Escape and the Back button return from the credits to StartScreen.
        Run("key Escape");
        Assert.Equal("StartScreen", Scene);
        Run("click Credit", "click Back");
        Assert.Equal("StartScreen", Scene);
    }
}

public class SettingAndMapTests
{
    [Fact]
    public void SettingsStepLanguageQualityResolutionAndSaveVolumes()
    {
        Open("StartScreen", () => { PlayerPrefs.SetInt("LanguageIteam", 2); PlayerPrefs.SetFloat("MusicVolume", 0.7f); });
        // Opening and closing settings once saves the current width, which is 1920 from Open, and
        // keeps the saved music volume of 0.7.
        Run("click Setting", "click Close");
        Assert.Equal(1920, PlayerPrefs.GetInt("CurrentWidth"));
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("MusicVolume"));
        Run("click Setting", "wait 0.1");
        Assert.Equal("1920X1080", Text("ResolutionText"));
        Assert.Equal("한국어", Text("LanguageText"));
        // Two steps back from language 2 store 1, and two steps forward store 2 again. The Options
        // text follows each change.
        Run("click PreviousLanguage", "click PreviousLanguage", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("LanguageIteam"));
        Assert.Equal("Settings", Text("Options"));
        Run("click NextLanguage", "click NextLanguage", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("LanguageIteam"));
        Assert.Equal("설정", Text("Options"));
        // Two steps down in quality reach quality level 0.
        Run("click PreviousQuality", "click PreviousQuality");
        Assert.Equal("낮음", Text("QualityText"));
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        // Next and then Previous, starting from 1920X1080, shows 1280X720. Close applies it,
        // giving a screen width of 1280.
        Run("click NextResolution", "click PreviousResolution");
        Assert.Equal("1280X720", Text("ResolutionText"));
        // Each slider saves its volume, and the music slider also sets AudioListener.volume.
        Run("slide Music 0.3", "slide Voice 0.6");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("VoiceVolume"));
        Run("click Close");
        Assert.Equal("StartScreen", Scene);
        Assert.Equal(1280, Screen.width);
    }

    [Fact]
    public void LevelMapShowsOpenLevelsKeepsScrollAndOpensThem()
    {
        // Level 2 is saved as unlocked and the map's scroll position as 0.25. The map hides level
        // 2's lock, keeps level 3's, marks level 1 Finished and restores the scroll.
        Open("World1", () => { PlayerPrefs.SetInt("Level 2", 1); PlayerPrefs.SetFloat("upos", 0.25f); });
        Assert.False(Find("LockedLevel 2").activeSelf);
        Assert.True(Find("LockedLevel 3").activeSelf);
        Assert.Equal("Finished", Get<Image>("Level 1").sprite.name);
        Assert.Equal(0.25f, Object.FindObjectOfType<ScrollRect>().horizontalNormalizedPosition);
        // Locked level 3 doesn't load, and World1 stays. Unlocked level 2 loads.
        Run("click Level 3");
        Assert.Equal("World1", Scene);
        Run("click Level 2");
        Assert.Equal("Level2", Scene);
        Open("World1");
        Run("key Escape");
        Assert.Equal("StartScreen", Scene);
    }
}
