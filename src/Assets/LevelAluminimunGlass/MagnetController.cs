/*
 * While a "Ball" stays in contact and its thrust is at most its initial thrust, plays the magnet
 * sound and sets the ball's turn from this object's quarter-turn rotation: 0 gives 2, 90 gives 4,
 * 180 gives 1 and 270 gives 3.
 */
using UnityEngine;

public class MagnetController : MonoBehaviour {
	BallController bcObj;
	AudioSource source;
	void Start () {
		source= GetComponent<AudioSource>();
		source.clip=Resources.Load("Sound/"+CSVParsing.soundList[5]) as AudioClip;
		bcObj = GameObject.Find ("Ball_Default").GetComponent<BallController> ();
	}
	
	void Update () {
	
	}
	void OnCollisionStay(Collision col){
		if(col.gameObject.tag=="Ball" && CheckThrust()){
			if(Mathf.RoundToInt(this.gameObject.transform.eulerAngles.y) % 360 == 0){
				source.Play();
				bcObj.turn = 2;
			}

			if(Mathf.RoundToInt(this.gameObject.transform.eulerAngles.y) == 90){
				source.Play();
				bcObj.turn=4;
			}
			if(Mathf.RoundToInt(this.gameObject.transform.eulerAngles.y) == 180){
				source.Play();
				bcObj.turn=1;
			}
			if(Mathf.RoundToInt(this.gameObject.transform.eulerAngles.y) == 270){
				source.Play();
				bcObj.turn=3;
			}


		}

	}
	/// <summary>
	/// Thrust equal to initialThrust still counts as allowed; only a higher thrust blocks the
	/// magnet.
	/// </summary>
	bool CheckThrust(){
		if (bcObj.thrust > bcObj.initialThrust) {
			return false;
		} else {
			return true;
		}
	}



}
