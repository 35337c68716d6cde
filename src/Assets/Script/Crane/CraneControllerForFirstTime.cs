/*
 * Each physics step, casts four short horizontal rays from this crane base and reacts to the first
 * hit on an object tagged Ball_1. The ball tagged Ball is moved onto the base and its turn value
 * is copied to the attacher before being set to 15. The crane animation for this base's side then
 * starts, with the opposite crane hidden and the opposite base shown. A one-shot flag blocks
 * further detection until ResetCrane clears it, interrupts a playing animation and restores the
 * cranes and bases.
 */
using UnityEngine;

public class CraneControllerForFirstTime : MonoBehaviour
{

    public Animator anim;

    public GameObject CraneBaseRight;
    public GameObject CraneBaseLeft;

    public GameObject CraneRight;
    public GameObject CraneLeft;
 
    public GameObject CraneBallAttacher;

    /// <summary>
    /// Refreshed every FixedUpdate from this object's position; all four rays start here.
    /// </summary>
    private   Vector3 CraneBasePos;

    /// <summary>
    /// Ray length; the ball must be within this distance (0.2 by default) to count as a hit.
    /// </summary>
    public    float sizeOfRay = 0.2f;
    /// <summary>
    /// One-shot latch: once set, no ray checks run until ResetCrane clears it.
    /// </summary>
    private bool isCraneFirstBase = false;

    private GameObject ballObject;
    private BallController bcObj;
    private string side;
    private CraneBallAttachController cbacObj;

    private bool stopped;

    void Start()
    {

        ballObject = GameObject.FindGameObjectWithTag("Ball");
        bcObj = ballObject.GetComponent<BallController>();
         cbacObj = CraneBallAttacher.GetComponent<CraneBallAttachController>();
    }



    // Update is called once per frame

   

    void FixedUpdate()

    {
        CraneBasePos = gameObject.transform.position;
        RaycastHit hit;
        Ray RayBack = new Ray(CraneBasePos, Vector3.back);
        // Debug.DrawRay only draws in the Scene view and has no effect on the hit tests.
        Debug.DrawRay(CraneBasePos, new Vector3(0, 0, -1) * sizeOfRay);
        Ray RayFront = new Ray(CraneBasePos, Vector3.forward);
        Debug.DrawRay(CraneBasePos, new Vector3(0, 0, 1) * sizeOfRay);
        Ray RayLeft = new Ray(CraneBasePos, Vector3.left);
        Ray RayRight = new Ray(CraneBasePos, Vector3.right);
        Debug.DrawRay(CraneBasePos, new Vector3(1, 0, 0) * sizeOfRay);
        Debug.DrawRay(CraneBasePos, new Vector3(-1, 0, 0) * sizeOfRay);

        // The latch is checked once before all four rays, so within one step every ray that hits
        // still runs its branch.
        if (!isCraneFirstBase)
        {
            if (Physics.Raycast(RayBack, out hit, sizeOfRay))
            {



                if (hit.collider.tag == "Ball_1")
                {

                    side = gameObject.tag.ToString();

                    // Front and back hits snap the ball's x and z to this base and keep its
                    // height; left and right hits skip this step.
                    ballObject.transform.position = new Vector3(gameObject.transform.position.x, ballObject.transform.position.y, gameObject.transform.position.z);
                    AnimationPlayFunction();
                    

                    isCraneFirstBase = true;
                }

            }


            if (Physics.Raycast(RayFront, out hit, sizeOfRay))
            {


                if (hit.collider.tag == "Ball_1")
                {
                    side = gameObject.tag.ToString();
                    ballObject.transform.position = new Vector3(gameObject.transform.position.x, ballObject.transform.position.y, gameObject.transform.position.z);
                   
                    AnimationPlayFunction();

                    isCraneFirstBase = true;

                }

            }

            if (Physics.Raycast(RayLeft, out hit, sizeOfRay))
            {

                if (hit.collider.tag == "Ball_1")
                {


                    side = gameObject.tag.ToString();
                   AnimationPlayFunction();

                    isCraneFirstBase = true;
                }


            }


            if (Physics.Raycast(RayRight, out hit, sizeOfRay))
            {

                if (hit.collider.tag == "Ball_1")
                {

                    

                    side = gameObject.tag.ToString();
                    AnimationPlayFunction();

                    isCraneFirstBase = true;

                }


            }


        }


        // Clears isInterrupt whenever layer 0 is idle, so a trigger left set by ResetCrane does
        // not stay pending.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
        {
            anim.ResetTrigger("isInterrupt");

        }



    }

    /// <summary>
    /// Parents the ball to this base and hands the ball's current turn to the attacher before
    /// overwriting it with 15. A tag matching neither side name only reparents the ball and changes
    /// the turn.
    /// </summary>
    void AnimationPlayFunction()
    {
        ballObject.transform.parent = gameObject.transform;
        cbacObj.Turn = bcObj.turn;
        bcObj.turn = 15;
        if (side == "CraneRightMainSide")
        {

            PlayRightAnimation();
            CraneLeft.SetActive(false);
        }
        if (side == "CraneLeftMainSide")
        {
            PlayLeftAnimation();
            CraneRight.SetActive(false);
               
        }       
    }

    /// <summary>
    /// Zeroing localPosition while the ball is still parented puts it exactly on this base;
    /// unparenting keeps that world position. The trigger fires only if layer 0 is idle, but the
    /// right base is shown either way.
    /// </summary>
    void PlayLeftAnimation()
    {
        ballObject.transform.localPosition = new Vector3(0, 0, 0);
        ballObject.transform.parent = null;

        if (anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))

        {
            anim.SetTrigger("isColidMinus");

        }

        CraneBaseRight.SetActive(true);
   

    }


    /// <summary>
    /// Mirror of PlayLeftAnimation, using the isCollidWithBase trigger and showing the left base.
    /// </summary>
    void PlayRightAnimation()
    {
        ballObject.transform.localPosition = new Vector3(0,0,0);
        ballObject.transform.parent = null;

        if (anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))

        {     
            anim.SetTrigger("isCollidWithBase");

        }
        CraneBaseLeft.SetActive(true);


    }

    /// <summary>
    /// The interrupt trigger is set only while layer 0 is in Playing or Turn. Afterwards both
    /// cranes are shown and both bases hidden, the layout detection starts from.
    /// </summary>
    public void ResetCrane()
    {
        stopped = true;

        isCraneFirstBase = false;
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Playing")||(anim.GetCurrentAnimatorStateInfo(0).IsName("Turn")))
        {
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))

                anim.SetTrigger("isInterrupt");
        }
        CraneBaseRight.SetActive(false);
        CraneBaseLeft.SetActive(false);
        CraneLeft.SetActive(true);
        CraneRight.SetActive(true);
      
    }
}
