/*
 * Drives a settings screen where language, quality and resolution are stepped by index and stored
 * in PlayerPrefs, and two scrollbars store music and voice volume. Awake must fill the quality
 * label array before Start runs, because Start's SaveQuality indexes into it. ChangeData rewrites
 * every localized label from the current language row of CSVParsing.languageList and then
 * reapplies quality. CloseSettingMenu loads the start scene and applies the saved resolution in
 * full screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingController : MonoBehaviour {
    [HideInInspector]
    public int languageInt;
    [HideInInspector]
    public static int qualityInt = 1;
    public static int ResolInt = 1;
    public Scrollbar sbMusic;
    public Scrollbar sbVoice;
    public Text LanguageText, QualityText, ResolText;
    [Header("Setting")]
    public Text Options, Language, quality1, sound, Voice, Resol;
    public int languageName = 1;
    string[] quality;
    public int langTotal;
    void Awake()
    {
        // A missing key is written with 1 first, so the read that follows always finds a value.
        if (!PlayerPrefs.HasKey("LanguageIteam"))
        {
            languageName = 1;
            PlayerPrefs.SetInt("LanguageIteam", languageName);
        }
        if (PlayerPrefs.HasKey("LanguageIteam"))
        {
            languageName = PlayerPrefs.GetInt("LanguageIteam");
        }
        
        // langTotal is the upper bound for NextLanguage; a missing key reads as 0, and then
        // NextLanguage never advances.
        langTotal = PlayerPrefs.GetInt("TotalLang");
        languageInt = languageName;
        // The array holds two labels, matching the 0 to 1 range that NextQuality and
        // PreviousQuality keep for qualityInt.
        quality = new string[2];
        quality[0] = CSVParsing.languageList[languageName][34];
        quality[1] = CSVParsing.languageList[languageName][35];
        ChangeData();
    }
    StartGameScript sgsObj;
    void Start()
    {
        sgsObj = this.gameObject.GetComponent<StartGameScript>();
        SaveQuality();
        if (!PlayerPrefs.HasKey("MusicVolume"))
        {
            sbMusic.value = 1;
            PlayerPrefs.SetFloat("MusicVolume", sbMusic.value);
        }
        else
        {
            sbMusic.value = PlayerPrefs.GetFloat("MusicVolume");
        }

        if (!PlayerPrefs.HasKey("VoiceVolume"))
        {
            sbVoice.value = 1;
            PlayerPrefs.SetFloat("VoiceVolume", sbVoice.value);
        }
        else
        {
            sbVoice.value = PlayerPrefs.GetFloat("VoiceVolume");
        }

        // 각 배열에 있는 요소의 수만큼 변수(해상도의 수) 증가
        ResolInt = 0;
        // Counting the resolutions and subtracting one gives the last index, so 5 entries give
        // ResolInt 4. That value becomes the stored default when no saved index exists.
        foreach(var r in ResolutionScript.instance.resolutions)
        {
            ResolInt++;
        }
        ResolInt--;

        if (!PlayerPrefs.HasKey("ResolIteam"))
        {
            PlayerPrefs.SetInt("ResolIteam", ResolInt);
        }
        else
        {
            ResolInt = PlayerPrefs.GetInt("ResolIteam", ResolInt);
        }

        ResolText.text = Screen.currentResolution.width + "X" + Screen.currentResolution.height;
        
        ChangeData();
        foreach (Resolution r in ResolutionScript.instance.resolutions)
        {
            Debug.Log(r.width + " x " + r.height);
        }
    }

    



    void Update()
    {
        // This is rewritten every frame from the saved language row, so the language name follows
        // NextLanguage and PreviousLanguage without further calls.
        LanguageText.text = CSVParsing.languageList[PlayerPrefs.GetInt("LanguageIteam")][0];
        // Escape closes the menu through StartGameScript, but only while its settings panel is
        // active in the hierarchy.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(sgsObj.SettingMenu.activeInHierarchy )
                sgsObj.closeSettingMenu();
        }

    }

    void FixedUpdate()
    {

    }


    public void ChangeData()
    {
        Options.text = CSVParsing.languageList[languageName][3];
        Language.text = CSVParsing.languageList[languageName][25];
        quality1.text = CSVParsing.languageList[languageName][6];
        sound.text = CSVParsing.languageList[languageName][4];
        Voice.text = CSVParsing.languageList[languageName][5];
        Resol.text = CSVParsing.languageList[languageName][33];
        quality[0] = CSVParsing.languageList[languageName][34];
        quality[1] = CSVParsing.languageList[languageName][35];
        SaveQuality();
    }




    /// <summary>
    /// The scrollbar value is stored and also applied as the global listener volume, which scales
    /// all audio output.
    /// </summary>
    public void MusicScrollBar()
    {

        PlayerPrefs.SetFloat("MusicVolume", sbMusic.value);
        AudioListener.volume = PlayerPrefs.GetFloat("MusicVolume");
    }
    public void VoiceScrollBar()
    {
        PlayerPrefs.SetFloat("VoiceVolume", sbVoice.value);
    }
    /// <summary>
    /// languageInt stays within 1 and langTotal; the bound is checked before stepping, so clicks at
    /// either end do nothing.
    /// </summary>
    public void NextLanguage()
    {
        if (languageInt < langTotal)
        {
            languageInt++;
            SaveLanguage();
        }
    }
    public void PreviousLanguage()
    {
        if (languageInt > 1)
        {
            languageInt--;
            SaveLanguage();
        }
    }
    public void SaveLanguage()
    {
        if (!PlayerPrefs.HasKey("LanguageIteam"))
        {
            PlayerPrefs.SetInt("LanguageIteam", languageInt);
        }
        else
        {
            PlayerPrefs.SetInt("LanguageIteam", languageInt);
        }
        languageName = PlayerPrefs.GetInt("LanguageIteam");
        ChangeData();
    }

    /// <summary>
    /// qualityInt is limited to 0 and 1, the two indexes of the quality label array.
    /// </summary>
    public void NextQuality()
    {
        if (qualityInt < 1)
        {
            qualityInt++;
            SaveQuality();
        }
    }
    public void PreviousQuality()
    {
        if (qualityInt > 0)
        {
            qualityInt--;
            SaveQuality();
        }
    }
    public void SaveQuality()
    {
        if (!PlayerPrefs.HasKey("QualityIteam"))
        {
            PlayerPrefs.SetInt("QualityIteam", qualityInt);
        }
        else
        {
            PlayerPrefs.SetInt("QualityIteam", qualityInt);
        }
        // The same stored 0 or 1 picks both the quality level and its label, and true lets
        // expensive changes such as antialiasing apply at once.
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("QualityIteam"), true);
        QualityText.text = quality[PlayerPrefs.GetInt("QualityIteam")];
    }

    /// <summary>
    /// ResolInt stays between 0 and the last resolution index. Stepping only updates the stored
    /// index and the text; the resolution itself is applied in CloseSettingMenu.
    /// </summary>
    public void NextResol()
    {
        if (ResolInt < ResolutionScript.instance.resolutions.Length - 1)
        {
            ResolInt++;
            SaveResol();
        }
    }
    public void PreviousResol()
    {
        if (ResolInt > 0)
        {
            ResolInt--;
            SaveResol();
        }
    }
    public void SaveResol()
    {
        if (!PlayerPrefs.HasKey("ResolIteam"))
        {
            PlayerPrefs.SetInt("ResolIteam", ResolInt);
        }
        else
        {
            PlayerPrefs.SetInt("ResolIteam", ResolInt);
        }
        ResolText.text = ResolutionScript.instance.resolutions[ResolInt].width + "X" + ResolutionScript.instance.resolutions[ResolInt].height;
    }
    public void CloseSettingMenu()
    {
        Application.LoadLevel("StartScreen");
        // The saved index picks the resolution, which is applied full screen and also stored as
        // width and height.
        Resolution chosen = ResolutionScript.instance.resolutions[PlayerPrefs.GetInt("ResolIteam")];
        Screen.SetResolution(chosen.width, chosen.height, true);
        PlayerPrefs.SetInt("CurrentWidth", chosen.width);
        PlayerPrefs.SetInt("CurrentHeight", chosen.height);

        PlayerPrefs.SetFloat("MusicVolume", sbMusic.value);
    }
}
