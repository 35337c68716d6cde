/*
 * Plays the first sound-list entry as looping-source background music and applies any saved
 * MusicVolume to all audio.
 */
using UnityEngine;

public class BackGroundMusicController : MonoBehaviour
{
    AudioSource source;

    void Awake()
    {
        source = GetComponent<AudioSource>();


        if (PlayerPrefs.HasKey("MusicVolume"))
        {
            // AudioListener.volume scales every sound in the scene, not only this music source.
            AudioListener.volume = PlayerPrefs.GetFloat("MusicVolume");
        }
    }




	// Use this for initialization
	void Start ()
	{       

        source.clip = Resources.Load("Sound/" + CSVParsing.soundList[0].ToString()) as AudioClip;
        source.Play();
	}



 
}
