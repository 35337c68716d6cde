/*
 * Slows the ball once per pass through the mud trigger, and if that leaves zero thrust, sets its
 * turn to 15 after a short delay. firstCollision gates the slowdown and is re-armed on exit, by
 * the coroutine and by Reset.
 */
using UnityEngine;
using System.Collections;

public class MudController : MonoBehaviour {
	BallController bcObj;
	AudioSource source;
	ParticleSystem mudsplash;
	bool stopped;
	void Awake(){
		
	}

	void Start () {
		mudsplash = gameObject.GetComponentInChildren<ParticleSystem> ();
		bcObj = GameObject.Find ("Ball_Default").GetComponent<BallController> ();
		source= GetComponent<AudioSource>();
		source.clip=Resources.Load("Sound/"+CSVParsing.soundList[17]) as AudioClip;
	}
	bool firstCollision = true;
	void OnTriggerStay(Collider col){ 
		if(firstCollision && (col.gameObject.tag=="Ball_1")){ 
			source.Play();
			firstCollision =false;
			// Thrust above 2.82 loses 2.8, so 5.0 becomes 2.2; anything at or below 2.82 drops to
			// 0, so thrust never goes negative.
			if(bcObj.thrust>2.82f){
				Debug.Log("Inside"+bcObj.thrust);
				bcObj.thrust=bcObj.thrust-2.8f;
				Debug.Log("Outside"+bcObj.thrust);
			}
			else if(bcObj.thrust<=2.82f){
				bcObj.thrust=0;
				Debug.Log("Inside"+bcObj.thrust);
			}
			Debug.Log("Trust Loss Due to Mud"+ bcObj.thrust);
			mudsplash.Play();
		}
	}
	public void OnTriggerExit(Collider col){
		if(col.gameObject.tag=="Ball_1"){
			if(bcObj.thrust==0){
				StartCoroutine(Wait(1));

			}
			firstCollision = true;
		}
	}
	IEnumerator Wait(int duration){
		stopped = false;
		for (int i = 0; i <= duration; i++)
		{
			// Once Reset sets stopped, the remaining iterations skip the delay and check thrust at
			// once.
			if(!stopped){
				yield return new WaitForSeconds(0.5f);

			}

			if(bcObj.thrust==0){
				bcObj.turn =15;
			}

			firstCollision=true;
		}
	}
	public void Reset(){
		stopped = true;
		firstCollision = true;

	}
}
