using UnityEngine;
using UnityEngine.UI;

public class CreditMenuScript : MonoBehaviour 
{
	public int languageName; // which language is loaded 


	//===========Variables==========//
    public UnityEngine.UI.Text IdeaText;
    public UnityEngine.UI.Text ExecutiveProducerText;
    public UnityEngine.UI.Text ProgrammingText;
    public UnityEngine.UI.Text GraphicsText;
    public UnityEngine.UI.Text AnimationsText;
    public UnityEngine.UI.Text Sound_Music;




	/// <summary>
	/// Row 1 is used by default because row 0 of languageList is the CSV header line.
	/// </summary>
	void Awake()
	{
		if (!PlayerPrefs.HasKey("LanguageIteam")) //if language is not saved yet we gonna set first language ass a default
		{
			languageName = 1;
		}

		
		
	}
	
    public void Update()
	{
		
		

        if (Input.GetKeyDown(KeyCode.Escape))
        {

        
            Application.LoadLevel("StartScreen");
            
        }
       
		// The saved language is re-read every frame, so a language change applies at once.
		if (PlayerPrefs.HasKey("LanguageIteam")) //if language is saved we use the saved language
		{
			
			languageName  = PlayerPrefs.GetInt("LanguageIteam");
			
		}

        // Fields 17 to 22 of the language row are used, so each row needs at least 23 fields and
        // CSVParsing must already be loaded.
        IdeaText.text = CSVParsing.languageList[languageName][17];
        ExecutiveProducerText.text = CSVParsing.languageList[languageName][18];
        ProgrammingText.text = CSVParsing.languageList[languageName][19];
        GraphicsText.text = CSVParsing.languageList[languageName][20];
        AnimationsText.text = CSVParsing.languageList[languageName][21];
        Sound_Music.text = CSVParsing.languageList[languageName][22];
    }
}
