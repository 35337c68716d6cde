/*
 * On a "Ball" collision, plays the star particles, locks the HUD buttons through Level1Script and
 * plays the goal sound; a coroutine then loads "World1" and records the level as finished. If a
 * "Ring"-tagged object was found at Start, this happens only while that ring's renderer is
 * disabled.
 */
using UnityEngine;
using System.Collections;

public class GoalController : MonoBehaviour {
	AudioSource source;
	Level1Script sgObj;
	ParticleSystem stars;
	MeshRenderer ring;
	GameObject ring_go;
	void Awake(){
		source= GetComponent<AudioSource>();
	}

	void Start(){
		ring_go = GameObject.FindGameObjectWithTag ("Ring");
		if(ring_go){
			ring=GameObject.FindGameObjectWithTag("Ring").GetComponent<MeshRenderer>();
		}
		source.clip=Resources.Load("Sound/"+CSVParsing.soundList[16]) as AudioClip;
		sgObj=GameObject.Find("UIManager").GetComponent<Level1Script>();
		stars = gameObject.GetComponentInChildren<ParticleSystem> ();
	}
	void OnCollisionEnter (Collision col) {
		if(col.gameObject.tag=="Ball" && ring_go &&  !ring.enabled){

			stars.Play();
			sgObj.ButttonUnInteractable ();
			source.Play();
			StartCoroutine(Wait(1));

		}

		else if(col.gameObject.tag=="Ball" && ring_go==null){

			stars.Play();
			sgObj.ButttonUnInteractable ();
			source.Play();
			StartCoroutine(Wait(1));

		}

	}
	/// <summary>
	/// Yields twice for one second with duration 1. The scene change from Application.LoadLevel
	/// happens at the next frame, so OnClickUnlock still runs after it.
	/// </summary>
	IEnumerator Wait(int duration){
		for (int i = 0; i <= duration; i++)
		{
			yield return new WaitForSeconds(1);

		}
			
		Application.LoadLevel ("World1");
		sgObj.OnClickUnlock ();
	}
}
