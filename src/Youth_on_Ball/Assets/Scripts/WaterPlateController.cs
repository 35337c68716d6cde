/*
 * Slows the ball in water. On the first stay frame of Ball_1 in the trigger, it plays a splash
 * sound and particles and cuts BallController thrust by 1.2, never below zero. If the ball leaves
 * with zero thrust, Wait sets turn to 15 after a short delay.
 */
using UnityEngine;
using System.Collections;

public class WaterPlateController : MonoBehaviour
{
    BallController bcObj;

    AudioSource source;
    ParticleSystem watersplash;
    void Awake()
    {
    }
    void Start()
    {
        watersplash = this.gameObject.GetComponentInChildren<ParticleSystem>();
        bcObj = GameObject.Find("Ball_Default").GetComponent<BallController>();
        source = GetComponent<AudioSource>();
        source.clip = (AudioClip)Resources.Load("Sound/" + CSVParsing.soundList[28].ToString());
    }
    bool stopped;


    void OnTriggerStay(Collider col)
    {

        if (firstCollision && col.gameObject.tag == "Ball_1")
        {
            Debug.Log(source.clip);
            

            source.Play();
            
            // firstCollision makes the loss apply once per entry; OnTriggerExit and Reset set it
            // back.
            firstCollision = false;
            // For example, a thrust of 2.0 becomes 0.8, and a thrust of 1.0 becomes 0.
            if (bcObj.thrust > 1.2f)
            {
                bcObj.thrust = bcObj.thrust - 1.2f;
            }
            else if (bcObj.thrust <= 1.2f)
            {
                bcObj.thrust = 0;
            }
            Debug.Log("Trust Loss Due to Water" + bcObj.thrust);
            watersplash.Play();
        }
    }
    private bool firstCollision = true;


    public void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Ball_1")
        {
            if(bcObj.thrust == 0)
            {
                StartCoroutine(Wait(1));
            }

            firstCollision = true;
        }
    }

    

    IEnumerator Wait(int duration)
    {
        stopped = false;
        // The loop runs duration + 1 times with 0.5 s waits, so Wait(1) checks thrust after about
        // 0.5 s and again after 1 s.
        for (int i = 0; i <= duration; i++)
        {
            if (!stopped)
            {
                yield return new WaitForSeconds(.5f);
            }
            if (bcObj.thrust == 0)
            {
                bcObj.turn = 15;
            }
            firstCollision = true;
        }
    }

    public void Reset()
    {
        stopped = true;
        firstCollision = true;
    }
}
