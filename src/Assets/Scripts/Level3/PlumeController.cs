/*
 * Each frame this casts four short world-axis rays from just above the object. The first time one
 * meets a collider tagged Ball_1 while isPlume is false, it records the side, shows the plume that
 * matches the heading, plays the clip and sets isPlume. Wait then sets the ball's turn code and
 * multiplies its thrust by 1.5. WaitToReset divides the thrust back, hides both plumes and clears
 * isPlume, while Reset clears the same state at once.
 */
using UnityEngine;
using System.Collections;

public class PlumeController : MonoBehaviour {
	BallController bcObj;
	private Ray faceRayBack ;
	private Ray faceRayForward ;
	private Ray faceRayLeft ;
	private Ray faceRayRight;
	private float sizeOfRay=0.15f;
	private string side;
	AudioSource source;
	public Animator anim;
	private bool isPlume;
	private Vector3 plumePos;
	public GameObject backPlume;
	public GameObject forwardPlume;
	bool stopped;
	// Use this for initialization
	void Start () {
		//For Sound
		source=GetComponent<AudioSource>();
		source.clip = Resources.Load ("Sound/" + CSVParsing.soundList [4].ToString ()) as AudioClip;
		bcObj=GameObject.Find("Ball_Default").GetComponent("BallController") as BallController;
		//For Turn it off
		backPlume.SetActive(false);
		forwardPlume.SetActive(false);
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rays start 0.2 units above the pivot and reach only sizeOfRay (0.15), so the ball is
		// seen only when it is almost touching.
		plumePos= new Vector3 (transform.position.x,transform.position.y+0.2f,transform.position.z);
		//first Wall Back
		RaycastHit hit;
		faceRayBack = new Ray(plumePos, -Vector3.forward);
		Debug.DrawRay(plumePos, -Vector3.forward * sizeOfRay);
		
		//first Wall Forward
		faceRayForward = new Ray(plumePos, Vector3.forward);
		Debug.DrawRay(plumePos, Vector3.forward * sizeOfRay);
		
		//first Wall Left
		faceRayLeft = new Ray(plumePos, -Vector3.right);
		
		//first Wall Right
		faceRayRight = new Ray(plumePos, Vector3.right);
		Debug.DrawRay(plumePos, Vector3.right* sizeOfRay);
		
	
		
		Debug.DrawRay(plumePos, -Vector3.right * sizeOfRay);
		// isPlume is read once per frame, so two rays hitting in the same frame each run
		// AnimationPlayFunction, and the later side is the one Wait reads.
		if(isPlume==false)
		{
			if (Physics.Raycast (faceRayBack, out hit, sizeOfRay))
			{
				if(hit.collider.tag=="Ball_1")
				{
					side="back";
					AnimationPlayFunction();
					isPlume=true;
				}
			}
			if (Physics.Raycast (faceRayForward, out hit, sizeOfRay))
			{
				if(hit.collider.tag=="Ball_1")
				{
					side="forward";
					AnimationPlayFunction();
					isPlume=true;
				}
			}
			if (Physics.Raycast (faceRayLeft, out hit, sizeOfRay))
			{
				if(hit.collider.tag=="Ball_1")
				{
					side="Left";
					AnimationPlayFunction();
					isPlume=true;
				}
			}
			if (Physics.Raycast (faceRayRight, out hit, sizeOfRay))
			{
				if(hit.collider.tag=="Ball_1")
				{
					side="Right";
					AnimationPlayFunction();
					isPlume=true;
				}
			}
		}
	}
	/// <summary>
	/// With duration 1 the loop runs for count 0 and 1, so it waits 0.15 s twice, about 0.3 s,
	/// before applying the turn code and the 1.5× thrust.
	/// </summary>
	IEnumerator Wait(int duration)
	{
		int count = 0;
		while(count <= duration)
		{
			yield return new WaitForSeconds (0.15f);
			count++;
		}
		
		// Rounding turns 359.7 into 360, and % 360 maps that to 0, so near-zero headings count as
		// 0; only the four exact quarter turns choose a branch.
		if(Mathf.RoundToInt(gameObject.transform.eulerAngles.y) % 360 == 0 ||Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 180)
		{
			if(side == "back")
			{
				bcObj.turn=4;
				bcObj.thrust=bcObj.thrust*1.5f;
				StartCoroutine(WaitToReset(1));
			}
			if(side == "forward")
			{
				bcObj.turn=3;
				bcObj.thrust=bcObj.thrust*1.5f;
				StartCoroutine(WaitToReset(1));
			}
		}
		if(Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 90 ||Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 270)
		{
			if(side == "Left")
			{
				bcObj.turn=1;
				bcObj.thrust=bcObj.thrust*1.5f;
				StartCoroutine(WaitToReset(1));
			}
			
			if(side == "Right")
			{
				bcObj.turn=2;
				bcObj.thrust=bcObj.thrust*1.5f;
				StartCoroutine(WaitToReset(1));
			}
		}
	}
	
	void AnimationPlayFunction()
	{
		// Rays follow world axes, so the plume that matches a side depends on the y rotation: at 0
		// the back ray shows the back plume and at 180 the forward one, and 90 and 270 swap Left
		// and Right the same way. Other headings show no plume and start no Wait.
		if(Mathf.RoundToInt(gameObject.transform.eulerAngles.y) % 360 == 0)
		{
			if(side == "back")
			{
				PlumBack();
			}
			if(side == "forward")
			{
				PlumeForward();
			}
		}
		if(Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 180)
		{
			if(side == "back")
			{
				PlumeForward();
			}
			if(side == "forward")
			{
				PlumBack();
			}
		}
		if(Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 90)
		{
			if(side == "Left")
			{
				PlumBack();
			}
			if(side == "Right")
			{
				PlumeForward();
			}
		}
		if(Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 270)
		{
			if(side == "Left")
			{
				PlumeForward();
			}
			if(side == "Right")
			{
				PlumBack();
			}
		}
		
		source.Play();
		
	  }

	void PlumBack()
	{
		backPlume.SetActive(true);
		anim.SetBool("PlumeBack",true);
		StartCoroutine(Wait(1));

	}
	void PlumeForward()
	{
		forwardPlume.SetActive(true);
		anim.SetBool("PlumeForward",true);
		StartCoroutine(Wait(1));
	}
	/// <summary>
	/// Each step waits 0.2 s only while stopped is false, so after a Reset the remaining steps
	/// finish without delay.
	/// </summary>
	IEnumerator WaitToReset(int duration)
	{
		stopped = false;
		int count = 0;
		while(count <= duration)
		{
			if(!stopped)
			{
				yield return new WaitForSeconds(0.2f);
			}
		
			count++;
		}
		
		isPlume = false;
		anim.SetBool("PlumeForward",false);
		anim.SetBool("PlumeBack",false);
		backPlume.SetActive (false);
		forwardPlume.SetActive(false);
		// Dividing undoes the 1.5× from Wait, e.g. thrust 4 becomes 6 and returns to 4, as long as
		// nothing else changed thrust in between.
		bcObj.thrust=bcObj.thrust/1.5f;
		
	}

	public void Reset(){
		stopped = true;
		isPlume = false;
		anim.SetBool("PlumeForward",false);
		anim.SetBool("PlumeBack",false);
		backPlume.SetActive (false);
		forwardPlume.SetActive(false);
	}
}
