/*
 * Reacts once to a "Ball_1" collider entering this trigger. For objects tagged "GlassEdgeMiddle"
 * or "Field_RailCurve", it clears the ball Rigidbody's constraints and picks one of four side
 * handlers from the tag and the y rotation rounded to a quarter turn, then stores that angle in
 * Angle. Each handler reads the public side string, writes a turn value into the ball's
 * BallController, hides both side objects, shows the matching end object and clears side. Reset
 * re-arms the trigger and restores the four objects but leaves side as it is, so a handler only
 * acts again once side is "main" or "second" again.
 */
using UnityEngine;
using System.Collections;

public class GlassTubeEdgeController : MonoBehaviour {
	Vector3 firstPos;
	Vector3 endPos;
	public GameObject MainSide;
	public GameObject SecondSide;
	public GameObject MainEnd;
	public GameObject SecondEnd;
	/// <summary>
	/// Cleared on the first "Ball_1" entry whatever the tag or angle, so later entries do nothing
	/// until Reset.
	/// </summary>
	bool FirstTime=true;
	public int Angle;
	BallController bcObj;
	public string side;


	void Start () {
		bcObj=GameObject.Find("Ball_Default").GetComponent<BallController>();
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag=="Ball_1" && FirstTime){
			FirstTime=false;
			if(this.gameObject.tag=="GlassEdgeMiddle"){
				bcObj.rb.constraints=RigidbodyConstraints.None;
				// eulerAngles.y lies in [0, 360), so 359.7 rounds to 360, and the modulo folds
				// that into the 0 case along with 0 itself. An angle that rounds to none of the
				// four quarter turns calls no handler.
				if(Mathf.RoundToInt(this.gameObject.transform.eulerAngles.y) % 360 == 0){
					FirstSideFun();
					Angle = 0;

				}

				if(Mathf.RoundToInt(this.gameObject.transform.eulerAngles.y) == 270){
					SecondSideFun();
					Angle = 270;

				}

				if(Mathf.RoundToInt(this.gameObject.transform.eulerAngles.y) == 90){
					ThirdsideFun();
					Angle = 90;

				}
				if(Mathf.RoundToInt(this.gameObject.transform.eulerAngles.y) == 180){
					FourthSideFun();
					Angle = 180;

				}


			}
			// The same angles map to other handlers here: for example, 0 calls SecondSideFun
			// instead of FirstSideFun, so side "main" at 0 gives turn 5 rather than 8.
			if(this.gameObject.tag=="Field_RailCurve"){
				bcObj.rb.constraints=RigidbodyConstraints.None;
				if(Mathf.RoundToInt(this.gameObject.transform.eulerAngles.y) % 360 == 0){
					SecondSideFun();
					Angle = 0;

				}

				if(Mathf.RoundToInt(this.gameObject.transform.eulerAngles.y) == 270){
					FourthSideFun();
					Angle = 270;

				}

				if(Mathf.RoundToInt(this.gameObject.transform.eulerAngles.y) == 90){
					FirstSideFun();
					Angle = 90;

				}
				if(Mathf.RoundToInt(this.gameObject.transform.eulerAngles.y) == 180){
					ThirdsideFun();
					Angle = 180;

				}
			}


		}

	}

	private void FirstSideFun(){
		// side is cleared inside this branch, so the "second" check below then fails and at most
		// one branch runs per call.
		if(side=="main"){
			bcObj.turn=8;
			side=null;
			MainSide.SetActive(false);
			SecondSide.SetActive(false);
			MainEnd.SetActive(true);
			StartCoroutine(Wait(1));
		}
		if(side=="second"){
			bcObj.turn=6;
			side=null;
			MainSide.SetActive(false);
			SecondSide.SetActive(false);

			SecondEnd.SetActive(true);
			StartCoroutine(Wait(1));
		}

	}

	private void SecondSideFun(){
		if(side == "main"){
			bcObj.turn=5;
			side=null;
			MainSide.SetActive(false);
			SecondSide.SetActive(false);
			MainEnd.SetActive(true);
			StartCoroutine(Wait(1));
		}
		if(side=="second"){
			bcObj.turn=8;
			side=null;
			MainSide.SetActive(false);
			SecondSide.SetActive(false);
			SecondEnd.SetActive(true);
			StartCoroutine(Wait(1));
		}


	}

	private void ThirdsideFun(){
		if(side=="main"){
			bcObj.turn=6;
			side=null;
			MainSide.SetActive(false);
			SecondSide.SetActive(false);
			MainEnd.SetActive(true);
			StartCoroutine(Wait(1));
		}
		if(side=="second"){
			bcObj.turn=7;
			side=null;
			SecondSide.SetActive(false);
			MainSide.SetActive(false);
			SecondEnd.SetActive(true);
			StartCoroutine(Wait(1));
		}

	}

	private void FourthSideFun(){
		if(side=="main"){
			bcObj.turn=7;
			side=null;
			MainSide.SetActive(false);
			SecondSide.SetActive(false);
			MainEnd.SetActive(true);
			StartCoroutine(Wait(1));
		}
		if(side=="second"){
			bcObj.turn=5;
			side=null;
			MainSide.SetActive(false);
			SecondSide.SetActive(false);
			SecondEnd.SetActive(true);
			StartCoroutine(Wait(1));
		}
	}

	/// <summary>
	/// With duration 1 the loop runs for i = 0 and 1, yielding twice for 0.5 s, about one second in
	/// all.
	/// </summary>
	IEnumerator Wait(int duration){
		for (int i = 0; i <= duration; i++)
		{
			yield return new WaitForSeconds(0.5f);
		}
	}
	public void Reset(){
		SecondSide.SetActive(true);
		MainSide.SetActive(true);
		SecondEnd.SetActive(false);
		MainEnd.SetActive(false);
		FirstTime=true;

	}
}
