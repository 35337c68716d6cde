/*
 * On each contact with a trigger tagged Ball_1, this slows the ball once by taking 2 from
 * BallController.thrust, floored at 0 (3 becomes 1, 1.5 becomes 0), and plays the clip. If the
 * ball leaves with thrust at 0, Wait sets turn to 15 after each 0.5 s step while thrust is still
 * 0.
 */
using UnityEngine;
using System.Collections;

public class RubberPlateController : MonoBehaviour {
	
	BallController bcObj;
	AudioSource source;
	bool firstCollision=true;
	bool stopped;
	
	void Awake()
	{
		
	}
	
	// Use this for initialization
	void Start () 
	{
		source= GetComponent<AudioSource>();
		source.clip = Resources.Load ("Sound/" + CSVParsing.soundList [18].ToString ()) as AudioClip;
		bcObj=GameObject.Find("Ball_Default").GetComponent("BallController") as BallController;
	}
	
	
	void OnTriggerStay(Collider col)
	{
		if(firstCollision && col.gameObject.tag == "Ball_1")
		{
			source.Play();
			firstCollision=false;
			if(bcObj.thrust>2)
			{
				bcObj.thrust=bcObj.thrust-2;
				
			}
			else if(bcObj.thrust <=2)
			{
				bcObj.thrust=0;
			}
			Debug.Log("Trust Loss Due to Rubber"+ bcObj.thrust);
			
			
		}
	}
	
	public void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag == "Ball_1")
		{
			if(bcObj.thrust ==0)
			{
				StartCoroutine(Wait(1));
			}
			
			firstCollision=true;
		}
	}
	
	IEnumerator Wait(int duration )
	{
		stopped = false;
		int count = 0;
		while(count <= duration)
		{
			if(!stopped)
			{
				yield return new WaitForSeconds(0.5f);
			}
			// Thrust is checked again after each step, so thrust raised during the wait stops turn
			// from being set.
			if(bcObj.thrust==0)
			{
				bcObj.turn=15;
			}
			firstCollision=true;
			count++;
		}
	}
	public void Reset()
	{
		// With stopped set, a running Wait finishes its remaining steps without delay.
		stopped = true;
		firstCollision=true;
	}
}
