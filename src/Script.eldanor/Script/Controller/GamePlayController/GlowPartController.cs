/*
 * Triggers when Ball_1 enters while the ball controller's thrust is below 2.3 times its initial
 * thrust. It switches that object's material to transparent settings, hides its renderer and
 * freezes the main ball. It also zeroes thrust, plays the sound-list entry at index 6 and restarts
 * the level a second later. Reset restores the opaque settings and the renderer after a capture.
 */
using UnityEngine;
using System.Collections;

public class GlowPartController : MonoBehaviour {
	MeshRenderer mt;
	GameObject MainBall;
	BallController bcObj;

	AudioSource source;

	/// <summary>
	/// Set on the first capture so Reset never uses mt before it has been assigned.
	/// </summary>
	bool Materialenable;

	void Start()
	{
		source = GetComponent<AudioSource>();
        source.clip = Resources.Load("Sound/" + CSVParsing.soundList[6].ToString()) as AudioClip;
		
		MainBall = GameObject.FindGameObjectWithTag("Ball");
		bcObj = MainBall.GetComponent<BallController>();
	}


	void OnTriggerEnter(Collider col)
	{

		if ((col.gameObject.tag == "Ball_1")&&(bcObj.thrust< bcObj.initialThrust*2.3f))
		{
			
			mt = col.gameObject.GetComponent<MeshRenderer>();
			mt.material.SetFloat("_Mode", 3);
			mt.material.SetInt("_ZWrite", 0);
			mt.material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
			mt.material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
          
			
			mt.enabled = false;
            Materialenable = true;
			MainBall.GetComponent<Rigidbody>().constraints =  //to not see crane and balls walk together
				RigidbodyConstraints.FreezePositionX |
					RigidbodyConstraints.FreezePositionY |
					RigidbodyConstraints.FreezePositionZ|
					RigidbodyConstraints.FreezeRotation;
			bcObj.thrust = 0;
			source.Play();
			StartCoroutine(Wait(1));
		}

		

	}

	public void Reset()
	{
        if (Materialenable)
        {
            mt.enabled = true;
            mt.material.SetFloat("_Mode", 0);
            mt.material.SetInt("_ZWrite", 1);
            mt.material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
            mt.material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
        }
	}

	/// <summary>
	/// Called with 1, so it waits one second and then calls RestartLevel once.
	/// </summary>
	IEnumerator Wait(int duration)
	{
		for(int i = 0; i < duration; i++)
		{
			yield return new WaitForSeconds(1) ;
			
			bcObj.RestartLevel();
			
		}
		
	}
}
