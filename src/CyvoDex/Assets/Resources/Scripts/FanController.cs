/*
 * Turns the ball from a fan. Each rendered frame it casts four rays of length 0.15 from the fan's
 * position. Every Ball_1 hit calls TurnCondition, which writes a turn code into BallController
 * based on the fan's yaw. It does this only while the ball's thrust is no higher than its starting
 * thrust.
 */
using UnityEngine;

public class FanController : MonoBehaviour
{
    BallController bcObj;
    BoxCollider boxCol;

    private AudioSource source;
    void Awake()
    {
        
    }

    void Start()
    {
        source = GetComponent<AudioSource>();
        source.clip = (AudioClip)Resources.Load("Sound/" + CSVParsing.soundList[14].ToString());
        // Needs an active object named Ball_Default with a BallController, otherwise this line
        // throws.
        bcObj = GameObject.Find("Ball_Default").GetComponent<BallController>();

    }
    float sizeOfRay = 0.15f;
    Vector3 FanPos;
    // Update is called once per frame
    void Update()
    {
        FanPos = gameObject.transform.position;

        RaycastHit hit;
        Ray FrontRay = new Ray(FanPos, Vector3.back);
        Debug.DrawRay(FanPos, Vector3.back * sizeOfRay);

        Ray LeftRay = new Ray(FanPos, Vector3.forward);
        Debug.DrawRay(FanPos, Vector3.forward * sizeOfRay);

        Ray ThrustLeft = new Ray(FanPos, Vector3.left);
        Ray ThrustRight = new Ray(FanPos, Vector3.right);
        Debug.DrawRay(FanPos, Vector3.right * sizeOfRay);
        Debug.DrawRay(FanPos, Vector3.left * sizeOfRay);

        // Up to four rays can hit in one frame, and each hit writes the same turn code again.
        if (Physics.Raycast(FrontRay, out hit, sizeOfRay) && hit.collider.tag == "Ball_1")
        {
            TurnCondition();
    
        }
        

        if (Physics.Raycast(LeftRay, out hit, sizeOfRay) && hit.collider.tag == "Ball_1")
        {
            TurnCondition();
            
        }
      
        if (Physics.Raycast(ThrustLeft, out hit, sizeOfRay) && hit.collider.tag == "Ball_1")
        {
            TurnCondition();
            
        }
        

        if (Physics.Raycast(ThrustRight, out hit, sizeOfRay) && hit.collider.tag == "Ball_1")
        {
            TurnCondition();
            
        }
    }

    /// <summary>
    /// Uses the same yaw-to-code mapping as the catapult: 0 gives 1, 90 gives 3, 180 gives 2 and
    /// 270 gives 4. Any other rounded yaw leaves turn as it is.
    /// </summary>
    void TurnCondition()
    {
        // If the ball's thrust is above its initial value, for example 6 against 5, the fan does
        // not change its direction.
        if (CheckThrust())
        {
            if (Mathf.RoundToInt(gameObject.transform.eulerAngles.y) % 360 == 0)
            {
                bcObj.turn = 1;

            }
            if (Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 90)
            {
                bcObj.turn = 3;

            }
            if (Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 180)
            {
                bcObj.turn = 2;

            }
            if (Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 270)
            {
                bcObj.turn = 4;

            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Same test as BallController.CheckThrust, applied to the ball this fan found at Start.
    /// </summary>
    bool CheckThrust()
    {
        if (bcObj.thrust > bcObj.initialThrust)
        {
            return false;
        }
        return true;
    }
}
