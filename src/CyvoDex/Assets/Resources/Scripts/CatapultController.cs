/*
 * Launches the ball from a catapult. On each physics step it casts four short horizontal rays from
 * half a unit above the pivot. The first Ball_1 hit while idle sets the ball's turn code from the
 * catapult's yaw, parents the ball to the catapult and starts the hit animation. About two seconds
 * later the Wait coroutine releases the ball and rearms the catapult. A TimeToExit request made
 * from outside detaches the ball once per launch with an upward velocity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CatapultController : MonoBehaviour
{
    public Animator anim;
    AudioSource source;
    Vector3 catPos;
    /// <summary>
    /// Length of each of the four detection rays, in world units.
    /// </summary>
    public float sizeOfRay = 0.2f;
    bool isCatapult;
    GameObject ballObject;
    BallController bcObj;
    bool lockCat;
    string side;
    public bool TimeToExit = false;
    public bool TimeToExitFirstTime = true;
    private void Start()
    {
        ballObject = GameObject.FindGameObjectWithTag("Ball");
        bcObj = ballObject.GetComponent<BallController>();
        source=GetComponent<AudioSource>();
        source.clip = (AudioClip)Resources.Load("Sound/" + CSVParsing.soundList[10].ToString());
    }

    void FixedUpdate()
    {
        // The ray origin is raised 0.5 above the pivot so the rays are cast at that height.
        catPos = new Vector3(transform.position.x, transform.position.y+0.5f, transform.position.z);

        RaycastHit hit;
        Ray LeftRay = new Ray(catPos, Vector3.back);
        Debug.DrawRay(catPos, Vector3.back * sizeOfRay);

        Ray FrontRay = new Ray(catPos, Vector3.forward);
        Debug.DrawRay(catPos, Vector3.forward * sizeOfRay);

        Ray ThrustLeft = new Ray(catPos, Vector3.left);
        Ray ThrustRight = new Ray(catPos, Vector3.right);
        Debug.DrawRay(catPos, Vector3.right * sizeOfRay);
        Debug.DrawRay(catPos, Vector3.left * sizeOfRay);

        // This flag is tested once before all four rays, so more than one ray can call
        // AnimationPlayFunction in the same step. lockCat in throwBall makes sure the launch
        // itself happens only once.
        if (isCatapult == false)
        {
            if (Physics.Raycast(LeftRay, out hit, sizeOfRay) && hit.collider.tag == "Ball_1")
            {
                AnimationPlayFunction();
                isCatapult = true;
            }


            if (Physics.Raycast(FrontRay, out hit, sizeOfRay) && hit.collider.tag == "Ball_1")
            {
                AnimationPlayFunction();
                isCatapult = true;
            }
            if (Physics.Raycast(ThrustLeft, out hit, sizeOfRay) && hit.collider.tag == "Ball_1")
            {
                AnimationPlayFunction();
                isCatapult = true;
            }


            if (Physics.Raycast(ThrustRight, out hit, sizeOfRay) && hit.collider.tag == "Ball_1")
            {
                AnimationPlayFunction();
                isCatapult = true;
            }

        }

        // TimeToExit is used up on the step it is seen. TimeToExitFirstTime allows one release per
        // launch and is rearmed by Wait and Reset.
        if (TimeToExit)
        {
            TimeToExit = false;
            if (TimeToExitFirstTime)
            {
                TimeToExitFirstTime = false;
                ballObject.transform.parent = null;
                // Replaces the ball's velocity with 6 units per second along the catapult's own up
                // axis.
                ballObject.GetComponent<Rigidbody>().velocity = transform.up * 6;
            }
            
        }
    }

    /// <summary>
    /// Maps yaw to turn codes: 0 gives 1 (-X), 180 gives 2 (+X), 90 gives 3 (+Z) and 270 gives 4
    /// (-Z). A yaw of 359.6 rounds to 360 and the modulo makes it 0. Other angles, such as 45,
    /// change nothing but still play the sound.
    /// </summary>
    void AnimationPlayFunction()
    {
        if (Mathf.RoundToInt(gameObject.transform.eulerAngles.y) % 360 == 0)
        {
            bcObj.turn = 1;
            throwBall();
        }
        if (Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 180)
        {
            bcObj.turn = 2;
            throwBall();
        }

        if (Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 90)
        {
            bcObj.turn = 3;
            throwBall();
        }
        if (Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 270)
        {
            bcObj.turn = 4;
            throwBall();
        }
        source.Play();
    }

    /// <summary>
    /// The loop runs from 0 to duration inclusive, so Wait(1) waits two seconds before it rearms
    /// and detaches the ball.
    /// </summary>
    IEnumerator Wait(int duration)
    {
        for (int i = 0; i <= duration; i++)
        {
            yield return new WaitForSeconds(1);
        }
        isCatapult = false;    
        anim.SetBool("catapultHit", false);
        ballObject.transform.parent = null;
        lockCat = false;
        TimeToExitFirstTime = true;
    }

    void throwBall()
    {
        if (lockCat == false)
        {
            lockCat = true;
            // The ball is made kinematic while it is reparented and placed at a fixed point in the
            // catapult's local space, then made dynamic again.
            ballObject.GetComponent<Rigidbody>().isKinematic = true;
            ballObject.transform.parent = gameObject.transform;
            ballObject.transform.localPosition = new Vector3(0, 0.0026f, 0);
            ballObject.GetComponent<Rigidbody>().isKinematic = false;
            anim.SetBool("catapultHit", true);
            StartCoroutine(Wait(1));
        }
    }

    /// <summary>
    /// Brings the catapult back to idle and detaches the ball at once. It does not stop a Wait that
    /// is already running.
    /// </summary>
    public void Reset()
    {
        isCatapult = false;
        anim.SetBool("catapultHit", false);
        ballObject.GetComponent<Rigidbody>().isKinematic = false;
        ballObject.transform.parent = null;
        lockCat = false;
        TimeToExitFirstTime = true;
    }

}
