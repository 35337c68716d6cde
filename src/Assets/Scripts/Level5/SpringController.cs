/*
 * Each physics step casts four 0.1-unit world-axis rays from 0.5 above the spring. The first
 * Ball_1 hit while isSpring is false sets the hitSpring animator flag, launches the ball through
 * throwBall and sets isSpring. Wait clears both after about 0.4 s, and Reset clears them at once.
 */
using UnityEngine;
using System.Collections;

public class SpringController : MonoBehaviour {
	//Animation to set.
	public Animator anim;
	private Ray faceRayBack;
	private Ray faceRayForward;
	private Ray faceRayLeft;
	private Ray faceRayRight;
	private float sizeOfRay=0.1f;
	public bool isSpring;
	AudioSource source;
	private Vector3 springPos;
	private float VelocityOfJumping=1.9f;
	GameObject ballObject;
	private string side;
	// Use this for initialization
	void Awake () {
		// The clip is loaded in Awake, so it is assigned before any FixedUpdate can call throwBall
		// and play the source.
		source=GetComponent<AudioSource>();
		source.clip = Resources.Load ("Sound/" + CSVParsing.soundList [23].ToString ()) as AudioClip;
	}
	
	void Start () {
		// The launched object is the one tagged Ball, while the ray tests only react to colliders
		// tagged Ball_1.
		ballObject= GameObject.FindGameObjectWithTag("Ball");
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		springPos= new Vector3 (transform.position.x,transform.position.y+0.5f,transform.position.z);
		//first Wall Back
		RaycastHit hit;
		faceRayBack = new Ray(springPos, -Vector3.forward);
		Debug.DrawRay(springPos, -Vector3.forward * sizeOfRay);
		
		//first Wall Forward
		faceRayForward = new Ray(springPos, Vector3.forward);
		Debug.DrawRay(springPos, Vector3.forward * sizeOfRay);
		
		//first Wall Left
		faceRayLeft = new Ray(springPos, -Vector3.right);
		
		//first Wall Right
		faceRayRight = new Ray(springPos, Vector3.right);
		Debug.DrawRay(springPos, Vector3.right* sizeOfRay);
		
		
		
		Debug.DrawRay(springPos, -Vector3.right * sizeOfRay);
		// isSpring is checked once per step, so more than one ray hitting in the same step
		// launches the ball more than once.
		if(isSpring ==false)
		{
			if (Physics.Raycast (faceRayBack, out hit, sizeOfRay))
			{
				if(hit.collider.tag=="Ball_1")
				{
					side="back";
					Debug.Log(side);
					anim.SetBool("hitSpring",true);
					throwBall();
					isSpring=true;
				}
			}
			if (Physics.Raycast (faceRayForward, out hit, sizeOfRay))
			{
				if(hit.collider.tag=="Ball_1")
				{
					anim.SetBool("hitSpring",true);
					throwBall();
					isSpring=true;
					side="Forward";
					Debug.Log(side);
				}
			}
			if (Physics.Raycast (faceRayLeft, out hit, sizeOfRay))
			{
				if(hit.collider.tag=="Ball_1")
				{
					
					anim.SetBool("hitSpring",true);
					throwBall();
					isSpring=true;
					side="Left";
					Debug.Log(side);
				}
			}
			if (Physics.Raycast (faceRayRight, out hit, sizeOfRay))
			{
				if(hit.collider.tag=="Ball_1")
				{
					
					anim.SetBool("hitSpring",true);
					throwBall();
					isSpring=true;
					side="Right";
					Debug.Log(side);
				}
			}
		}
	}
	void throwBall()
	{
		// This adds twice the spring's up vector to the ball's current velocity and scales the sum
		// by 1.9: velocity (1,0,0) with up (0,1,0) becomes (1.9,3.8,0).
		ballObject.GetComponent<Rigidbody>().velocity=(ballObject.GetComponent<Rigidbody>().velocity + transform.up*2) *VelocityOfJumping;
		Debug.Log(ballObject.GetComponent<Rigidbody>().velocity);
		source.Play();
		StartCoroutine(Wait(1));
	}
	/// <summary>
	/// Duration 1 gives two 0.2 s waits before the latch and the animation reset.
	/// </summary>
	IEnumerator Wait(int duration)
	{
		int count = 0;
		while(count <= duration)
		{
			yield return new WaitForSeconds(0.2f);
			count++;
		}
		isSpring=false;
		anim.SetBool("hitSpring",false);
	}
	public void Reset(){
		isSpring=false;
		anim.SetBool("hitSpring",false);
	}
}
