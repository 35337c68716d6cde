/*
 * Plays the sound-list entry at index 3, loaded in Awake, each time Ball_1 enters this trigger.
 */
using UnityEngine;

public class HoleController : MonoBehaviour 

{private  AudioSource source;
	void Awake() 
	{   source = GetComponent<AudioSource>();
        source.clip = Resources.Load("Sound/" + CSVParsing.soundList[3].ToString()) as AudioClip;
	}


	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Ball_1")

		{
			source.Play();
		
		}

	}



}
