/*
 * Reacts to the ball hitting one of six crane faces, three for each crane, using this object's own
 * tag to tell which face it is. The first hit while collid is true hides the other crane and the
 * two sibling faces, and adds a sized BoxCollider to this face. It also fires the crane animation
 * if the crane is idle, shows the opposite base, counts a pass on the ball's collisionScript and
 * schedules ResetCrane. ResetCrane removes the added collider, interrupts a running animation and,
 * once any pass has been counted, shows every face again and hides both bases.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CraneController : MonoBehaviour
{
    public Animator anim;
    BoxCollider collObject;
    public GameObject CraneRight;
    public GameObject CraneRightMainSide;
    public GameObject CraneRightLeftSide;
    public GameObject CraneRightRightSide;

    public GameObject CraneLeft;
    public GameObject CraneLeftMainSide;
    public GameObject CraneLeftLeftSide;
    public GameObject CraneLeftRightSide;

    public GameObject CraneBaseLeft;
    public GameObject CraneBaseRight;

    collisionScript cs;

    /// <summary>
    /// Allows one handled hit until ResetCrane sets it back to true.
    /// </summary>
    bool collid = true;
    void Start()
    {
        // The ball is looked up by the tag Ball, and its collisionScript holds the shared pass
        // counter.
        cs = GameObject.FindGameObjectWithTag("Ball").GetComponent<collisionScript>();
    }

    void OnCollisionEnter(Collision col)
    {
        // These collisions check for the tag Ball, whereas the catapult, fan and crane triggers
        // check for Ball_1.
        if (col.gameObject.tag == "Ball")
        {
            // An object has one tag and collid is cleared inside each branch, so at most one
            // branch runs per hit.
            if (gameObject.tag == "CraneRightMainSide" && collid)
            {
                //When ball hit one of it three sides the middle side collide with another sides
                CraneLeft.SetActive(false);
                CraneRightLeftSide.SetActive(false);
                CraneRightRightSide.SetActive(false);
                // A collider is added on each handled hit. collObject keeps only the latest one,
                // and ResetCrane destroys that one.
                collObject = gameObject.AddComponent<BoxCollider>();
                collObject.center = new Vector3(0f, 0f, -0.01011794f);
                collObject.size = new Vector3(0.006307567f, 0.006545111f, 0.001148761f);
                //send animation to crane
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    anim.SetTrigger("isCollidWithBase");
                }
                // Hits on the right crane show CraneBaseLeft, and hits on the left crane show
                // CraneBaseRight.
                CraneBaseLeft.SetActive(true);
                collid = false;
                cs.CountOfCranePass += 1;
                StartCoroutine(Wait(2));
            }
            if (gameObject.tag == "CraneRightRightSide" && collid)
            {
                CraneLeft.SetActive(false);
                CraneRightMainSide.SetActive(false);
                CraneRightLeftSide.SetActive(false);
                collObject = gameObject.AddComponent<BoxCollider>();
                collObject.center = new Vector3(-0.002491441f, 0.002022361f, 0.0003110878f);
                collObject.size = new Vector3(0.0010242f, 0.004460813f, 0.006427628f);
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    anim.SetTrigger("isCollidWithBase");
                }
                CraneBaseLeft.SetActive(true);
                collid = false;
                cs.CountOfCranePass++;
                // This face waits Wait(1), which is 2 seconds; the other faces use Wait(2), which
                // is 3 seconds, because the loop counts from 0 to duration inclusive.
                StartCoroutine(Wait(1));
            }
            if (gameObject.tag == "CraneRightLeftSide" && collid)
            {
                CraneLeft.SetActive(false);
                CraneRightMainSide.SetActive(false);
                CraneRightRightSide.SetActive(false);
                collObject = gameObject.AddComponent<BoxCollider>();
                collObject.center = new Vector3(0.002651644f, 0.00306451f, 0.001329206f);
                collObject.size = new Vector3(0.001304761f, 0.006545111f, 0.00749253f);
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    anim.SetTrigger("isCollidWithBase");
                }
                CraneBaseLeft.SetActive(true);
                collid = false;
                cs.CountOfCranePass += 1;
                StartCoroutine(Wait(2));
            }

            //For Left Crane
            if (gameObject.tag == "CraneLeftMainSide" && collid)
            {
                CraneRight.SetActive(false);
                CraneLeftLeftSide.SetActive(false);
                CraneLeftRightSide.SetActive(false);
                collObject = gameObject.AddComponent<BoxCollider>();
                collObject.center = new Vector3(0.0001502371f, 0.002022361f, 0.002748128f);
                collObject.size = new Vector3(0.006307567f, 0.004460813f, 0.001553525f);
                //send animation to crane
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    // The left crane's faces fire isColidMinus instead of isCollidWithBase.
                    anim.SetTrigger("isColidMinus");
                }
                CraneBaseRight.SetActive(true);
                collid = false;
                cs.CountOfCranePass += 1;
                StartCoroutine(Wait(2));
            }
            if (gameObject.tag == "CraneLeftRightSide" && collid)
            {
                CraneRight.SetActive(false);
                CraneLeftMainSide.SetActive(false);
                CraneLeftLeftSide.SetActive(false);
                collObject = gameObject.AddComponent<BoxCollider>();
                collObject.center = new Vector3(-0.002491441f, 0.002022361f, 0.0003110878f);
                collObject.size = new Vector3(0.0010242f, 0.004460813f, 0.006427628f);
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    anim.SetTrigger("isColidMinus");
                }
                CraneBaseRight.SetActive(true);
                collid = false;
                cs.CountOfCranePass += 1;
                StartCoroutine(Wait(2));
            }
            if (gameObject.tag == "CraneLeftLeftSide" && collid)
            {
                CraneRight.SetActive(false);
                CraneLeftMainSide.SetActive(false);
                CraneLeftRightSide.SetActive(false);
                collObject = gameObject.AddComponent<BoxCollider>();
                collObject.center = new Vector3(0.002526088f, 0.002022361f, 0.0004971307f);
                collObject.size = new Vector3(0.001034976f, 0.004460813f, 0.006502056f);
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    anim.SetTrigger("isColidMinus");
                }
                CraneBaseRight.SetActive(true);
                collid = false;
                cs.CountOfCranePass += 1;
                StartCoroutine(Wait(2));
            }
        }
    }
    /// <summary>
    /// Waits duration + 1 seconds and then calls ResetCrane.
    /// </summary>
    IEnumerator Wait(int duration)
    {
        for (int i = 0; i <= duration; i++)
        {
            yield return new WaitForSeconds(1);
        }
        ResetCrane();
    }

    public void ResetCrane()
    {
        collid = true;
        Destroy(collObject);
        //Check if the order is colide when crane is running it is interrupted
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Playing") || anim.GetCurrentAnimatorStateInfo(0).IsName("Turn"))
        {
            anim.SetTrigger("isInterrupt");
        }
        // CountOfCranePass is only ever increased here, so once any pass has been counted, every
        // later reset restores all faces.
        if (cs.CountOfCranePass > 0)
        {
            Debug.Log("ResetCrane");

            //For right Crane
            CraneRight.SetActive(true);
            CraneRightMainSide.SetActive(true);
            CraneRightLeftSide.SetActive(true);
            CraneRightRightSide.SetActive(true);

            //For Left Crane
            CraneLeft.SetActive(true);
            CraneLeftLeftSide.SetActive(true);
            CraneLeftMainSide.SetActive(true);
            CraneLeftRightSide.SetActive(true);

            CraneBaseLeft.SetActive(false);
            CraneBaseRight.SetActive(false);
        }
    }
}
