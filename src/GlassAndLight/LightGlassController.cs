/*
 * Logs a debug message on each physics step while a "Ball"-tagged collider stays in contact.
 */
using UnityEngine;

public class LightGlassController : MonoBehaviour {
	bool firstCollision = true;
	void Start () {
	
	}
	
	void OnCollisionStay(Collision col){ 
		if(firstCollision && (col.gameObject.tag=="Ball")){ 
			Debug.Log("Glowing Effect Comming Soon");


		}
	}

}
