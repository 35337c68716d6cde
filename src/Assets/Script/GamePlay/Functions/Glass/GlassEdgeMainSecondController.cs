/*
 * Remaps the ball's turn from 8, 7, 6 or 5 to 1, 2, 3 or 4 when Ball_1 enters this trigger. When
 * it leaves, this edge deactivates itself and resets the glass's edge controller.
 */
using UnityEngine;

public class GlassEdgeMainSecondController : MonoBehaviour {


    private BallController bcObj;
    public GameObject Glass;

    void Start()
    {

        bcObj = GameObject.Find("Ball_Default").GetComponent<BallController>();
    }



	void OnTriggerEnter(Collider col)
	{
        if (col.gameObject.tag == "Ball_1")
        {


            ChangeTurn();
        
        }


    
 
	}




	void OnTriggerExit(Collider col)
	{

		if (col.gameObject.tag == "Ball_1")
		{

       gameObject.SetActive(false);
       Glass.GetComponent<GlassTubeEdgeController>().Reset();
          
		}


	}
    void ChangeTurn()
    {

        // Results 1 to 4 never match a later check, so each value is remapped at most once and
        // other values stay unchanged.
        if (bcObj.turn == 8)
        {

            bcObj.turn = 1;

        }
        if (bcObj.turn == 7)
        {
            bcObj.turn = 2;

        }


        if (bcObj.turn == 6)
        {
            bcObj.turn = 3;

        }
        if (bcObj.turn == 5)
        {
            bcObj.turn = 4;

        }

    }
}
