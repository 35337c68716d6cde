/*
 * Holds the ball on a crane. After the ball enters this trigger, each physics step keeps the ball
 * as a child, centred on local X and Z but free on local Y. CraneBaseController calls
 * CollideWithBase to let the ball go: this disables the trigger and gives the ball this object's
 * Turn code. Reset lets go of the ball and turns the trigger back on.
 */
using UnityEngine;

public class CraneBallAttachController : MonoBehaviour
{

    private Vector3 ab;
    GameObject MainBall;
    private AudioSource source;
    public bool isCraneAttachBallMove;
    BallController bcObj;
    /// <summary>
    /// Turn code handed to BallController when the ball reaches the base.
    /// </summary>
    public int Turn;
    BoxCollider col;
    bool Check;
    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
        source.clip = (AudioClip)Resources.Load("Sound/" + CSVParsing.soundList[11].ToString());
        MainBall = GameObject.FindGameObjectWithTag("Ball");
        bcObj = MainBall.GetComponent<BallController>();
        col = gameObject.GetComponent<BoxCollider>();
    }

    private void FixedUpdate()
    {
        if (isCraneAttachBallMove)
        {
            MainBall.transform.parent = gameObject.transform;
            // Keeps the ball's own local height and zeroes its local X and Z on every step while
            // it is held.
            MainBall.transform.localPosition = new Vector3(0, MainBall.transform.localPosition.y, 0);
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        // The sound plays for any collider entering, not only the ball.
        source.Play();
        if (col.gameObject.tag == "Ball_1")
        {
            isCraneAttachBallMove = true;
        }
    }

    public void CollideWithBase()
    {
        //Reset but not base 
        col.enabled = false;
        isCraneAttachBallMove = false;
        MainBall.transform.parent = null;       
        bcObj.turn = Turn;
    }

    public void Reset()
    {
        //Rest only the ball attach
        isCraneAttachBallMove = false;
        MainBall.transform.parent = null;
        col.enabled = true;
    }
}
