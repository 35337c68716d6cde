/*
 * Fills the start screen's button and dialog labels from CSVParsing.languageList using the saved
 * language row, or row 1 when no language has been saved yet.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScreenLanguage : MonoBehaviour {

    private int languageName;

    public Text setting, Credit, play, ExitButton, SureToHeader, SureToHeaderContent, Yes, No;

    void Awake()
    {
        if(!PlayerPrefs.HasKey("LanguageIteam"))
        {
            languageName = 1;
        }
    }

    /// <summary>
    /// Repeating this every physics step lets a language change made elsewhere appear without
    /// reloading the scene.
    /// </summary>
    void FixedUpdate()
    {
        if (PlayerPrefs.HasKey("LanguageIteam"))
        {
            languageName = PlayerPrefs.GetInt("LanguageIteam");
        }
        setting.text = CSVParsing.languageList[languageName][3]; 
        play.text = CSVParsing.languageList[languageName][1];
        ExitButton.text = CSVParsing.languageList[languageName][28];
        Credit.text = CSVParsing.languageList[languageName][16];
        SureToHeader.text = CSVParsing.languageList[languageName][30];
        SureToHeaderContent.text = CSVParsing.languageList[languageName][32];
        Yes.text = CSVParsing.languageList[languageName][26];
        No.text = CSVParsing.languageList[languageName][27];
    }
}
