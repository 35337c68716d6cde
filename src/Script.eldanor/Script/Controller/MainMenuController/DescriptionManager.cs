using UnityEngine;
using UnityEngine.UI; // For if youre using Text, Button, ect..


public class DescriptionManager : MonoBehaviour {
	private int languageName;
	
	public GameObject DescComponent;
    private AudioSource source;

	[Header("Level Index")]
	public int LevelNumber;
	
	[Header("Description")]
	public Text Description;                                                   //Description text
	public int DescrptionIndexInCSv;                                           // Sets language to Parsing index
	


	void Awake()
	{

        if (!PlayerPrefs.HasKey("LanguageIteam")) //if language is not saved yet we gonna set first language ass a default
		{
		
			languageName = 1;
			

		
		}



        // The per-scene key "Desc" plus the scene name holds 0 until the description has been
        // shown. FixedUpdate then sets it to 1, so the panel opens only on the first visit.
        if (!PlayerPrefs.HasKey("Desc" + Application.loadedLevelName))
        {

            PlayerPrefs.SetInt("Desc" + Application.loadedLevelName, 0);
        
        }


        source = GetComponent<AudioSource>();
        source.clip = Resources.Load("Voice/Robot sounds-09") as AudioClip;
        // GetFloat returns 0 when "VoiceVolume" was never saved, so the voice is silent until a
        // volume is stored.
        source.volume =     PlayerPrefs.GetFloat("VoiceVolume");
        source.Play();
        
   



	}
     void FixedUpdate()
    {


        // Re-read every physics step so a language change updates the text immediately.
        if (PlayerPrefs.HasKey("LanguageIteam")) //if language is saved we use the chosen language
		{
			
			languageName  = PlayerPrefs.GetInt("LanguageIteam");
			
		}


         
            
        if (PlayerPrefs.GetInt("Desc" + Application.loadedLevelName) == 0)

        {

            DescComponent.SetActive(true);

            PlayerPrefs.SetInt("Desc" + Application.loadedLevelName, 1);



        }






        //Text Description
        Description.text = CSVParsing.languageList[languageName][DescrptionIndexInCSv];





    }


  


        //It Closes Description Panel
    public void CloseDescriptionMenu()
    {

       // Stopping the voice here ends it early if the player closes the panel before it finishes.
       DescComponent.SetActive(false);

        if (source.isPlaying)

            source.Stop();
      
    }
	 



}
