/*
 * Each frame this casts four 0.2-unit world-axis rays from the object's position. The first hit on
 * a collider tagged Ball_1 records the side, calls PlaySound and closes the firstCollision latch.
 * PlaySound plays the clip and, depending on the side and the y rotation, either adds 3 to the
 * ball's thrust or caps it at initialThrust. The latch reopens when the ball leaves the trigger or
 * on Reset. WaitToReset only logs thrust and waits.
 */
using UnityEngine;
using System.Collections;

public class PowerUpController : MonoBehaviour {
	private Ray faceRayBack ;
	private Ray faceRayForward ;
	private Ray faceRayLeft ;
	private Ray faceRayRight;
	private float sizeOfRay=0.2f;
	BallController bcObj;
	AudioSource source;
	bool firstCollision=true;
	public string side;
	// Use this for initialization
	void Start () {
	source=GetComponent<AudioSource>();
		source.clip = Resources.Load ("Sound/" + CSVParsing.soundList [22].ToString ()) as AudioClip;
		bcObj=GameObject.Find("Ball_Default").GetComponent("BallController") as BallController;

	}
	
	// Update is called once per frame
	void Update ()
	{
		//first Wall Back
		RaycastHit hit;
		faceRayBack = new Ray(transform.position, -Vector3.forward);
		Debug.DrawRay(transform.position, -Vector3.forward * sizeOfRay);
		
		//first Wall Forward
		faceRayForward = new Ray(transform.position, Vector3.forward);
		Debug.DrawRay(transform.position, Vector3.forward * sizeOfRay);
		
		//first Wall Left
		faceRayLeft = new Ray(transform.position, -Vector3.right);
		
		//first Wall Right
		faceRayRight = new Ray(transform.position, Vector3.right);
		Debug.DrawRay(transform.position, Vector3.right* sizeOfRay);
		
		
		
		Debug.DrawRay(transform.position, -Vector3.right * sizeOfRay);
		
		// All four tests run in the same frame, so two simultaneous hits each call PlaySound with
		// their own side.
		if(firstCollision)
		{
			if (Physics.Raycast (faceRayBack, out hit, sizeOfRay))
			{
				if(hit.collider.tag=="Ball_1")
				{
					side="Back";
					PlaySound();
					firstCollision=false;
				}
			}
		
			if (Physics.Raycast (faceRayForward, out hit, sizeOfRay))
			{
				if(hit.collider.tag=="Ball_1")
				{
					side="Forward";
					PlaySound();
					firstCollision=false;
				}
			}
		
			if (Physics.Raycast (faceRayLeft, out hit, sizeOfRay))
			{
				if(hit.collider.tag=="Ball_1")
				{
					side="Left";
					PlaySound();
					firstCollision=false;
				}
			}
		
			if (Physics.Raycast (faceRayRight, out hit, sizeOfRay))
			{
				if(hit.collider.tag=="Ball_1")
				{
					side="Right";
					PlaySound();
					firstCollision=false;
				}
			}
		
		}
		
		
		
	}
	void PlaySound()
	{
		source.Play();
		//Direction based force.
		//checking if is equal to 180 or 0 degree.
		//For Left Power Up
		if (side == "Left") 
		{
			// Left boosts at heading 0 and caps at 180, and Right does the reverse; Forward boosts
			// at 90 and caps at 270, and Back does the reverse. Rounding maps 359.6 to 360, which
			// % 360 treats as 0.
			if(Mathf.RoundToInt(gameObject.transform.eulerAngles.y) % 360 == 0)
			{
				// The boost adds to whatever thrust is there and repeats on each new contact, so
				// thrust 4 becomes 7, then 10.
				bcObj.thrust = bcObj.thrust + 3;
				StartCoroutine(WaitToReset (1));
			}
			else if(Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 180)
			{
				
				// The cap only lowers thrust: with initialThrust 4, thrust 7 becomes 4, while
				// thrust 3 is left as it is and no coroutine starts.
				if(bcObj.thrust >bcObj.initialThrust)
				{
					bcObj.thrust = bcObj.initialThrust;
					StartCoroutine(WaitToReset(1));
				}
				
			}
		}
		//For Right Power Up
		if (side == "Right") 
		{
			if(Mathf.RoundToInt(gameObject.transform.eulerAngles.y) % 360 == 0)
			{
				if(bcObj.thrust >bcObj.initialThrust)
				{
					bcObj.thrust = bcObj.initialThrust;
					StartCoroutine(WaitToReset(1));
				}
				
			}
			else if(Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 180)
			{
				
				bcObj.thrust = bcObj.thrust + 3;
				StartCoroutine(WaitToReset(1));
			}
		}
		//for forward Power Up
		if (side == "Forward") 
		{
			if(Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 90)
			{
				bcObj.thrust = bcObj.thrust +3;
				StartCoroutine(WaitToReset (1));
			}
			else if(Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 270)
			{
				if(bcObj.thrust >bcObj.initialThrust)
				{
					bcObj.thrust = bcObj.initialThrust;
					StartCoroutine(WaitToReset(1));
				}
			}
		}
		//For Back Power up
		if (side == "Back") 
		{
			if(Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 270)
			{
				
				bcObj.thrust = bcObj.thrust + 3;
				StartCoroutine(WaitToReset (1));
			}
			else if(Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 90  )
			{
				if(bcObj.thrust >bcObj.initialThrust)
				{
					bcObj.thrust = bcObj.initialThrust;
					StartCoroutine(WaitToReset(1));
				}
				
			}
		}
	}
	public void Reset(){
		firstCollision=true;
	}

	/// <summary>
	/// Reopens the latch only for Ball_1, but logs on every exit.
	/// </summary>
	void OnTriggerExit(Collider col)
	{
		
		if(col.tag == "Ball_1")
		{
			firstCollision=true;
		}
		Debug.Log("Reset PowerUp");
	}
	/// <summary>
	/// With duration 1 the loop waits 0.4 s twice and changes no state.
	/// </summary>
	IEnumerator WaitToReset(int duration)
	{
		
		Debug.Log(bcObj.thrust);
		int count = 0;
		while(count <= duration)
		{
			yield return new WaitForSeconds(0.4f);
			count++;
		}
	}
}
