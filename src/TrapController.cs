/*
 * When an object tagged Ball hits this collider, the trap animation plays and the ball's velocity
 * is set to one unit per second along +z. Start must find the tagged objects first.
 */
using UnityEngine;

public class TrapController : MonoBehaviour
{
    Animation trapAni;
    GameObject ball;
    GameObject trap;

    void Start()
    {
        trapAni = GameObject.FindGameObjectWithTag("Trap").GetComponent<Animation>();
        trap = GameObject.FindGameObjectWithTag("Trap2");
        ball = GameObject.FindGameObjectWithTag("Ball");
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Ball")
        {
            trapAni.Play();
            ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0 ,1);
        }
    }


	// Update is called once per frame
	void Update () 
    {

    }
    public void Reset()
    {
    }
}
