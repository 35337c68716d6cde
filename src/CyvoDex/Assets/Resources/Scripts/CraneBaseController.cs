/*
 * Sits at the base of a crane as a trigger. The first Ball_1 entry makes the attach point release
 * the ball, and isBaseColidOnce blocks repeats. Any collider leaving the trigger resets this base,
 * the attach point and the first-time crane, which readies all three for the next pass.
 */
using UnityEngine;

public class CraneBaseController : MonoBehaviour
{
    GameObject MainBall;
    BallController bcObj;
    CraneBallAttachController cbacObj;
    CraneControllerForFirstTime cbFTObj;
    public GameObject CraneBallAttacher;
    public GameObject CraneBallFirstTime;
    bool isBaseColidOnce;
    float th;
    private AudioSource source;
    private void Start()
    {
        source = GetComponent<AudioSource>();
        source.clip =(AudioClip) Resources.Load("Sound/" + CSVParsing.soundList[11].ToString());
        cbacObj = CraneBallAttacher.GetComponent<CraneBallAttachController>();
        cbFTObj = CraneBallFirstTime.GetComponent<CraneControllerForFirstTime>();
        MainBall = GameObject.FindGameObjectWithTag("Ball");
        bcObj = MainBall.GetComponent<BallController>();
    }

    // Update is called once per frame
    float Second;
    void Update()
    {
    }

    //For Trigger
    void OnTriggerEnter(Collider col)
    {
        // The guard keeps CollideWithBase from running again until Reset clears it, which happens
        // on trigger exit or from BallController.
        if (isBaseColidOnce == false)
        {
            if (col.gameObject.tag == "Ball_1")
            {
                cbacObj.CollideWithBase();
                isBaseColidOnce = true;
                
            }
        }
            
    }
    

    public void Reset()
    {
        isBaseColidOnce = false;
    }

    /// <summary>
    /// Runs for any collider leaving the trigger, not only the ball.
    /// </summary>
    private void OnTriggerExit(Collider col)
    {
        Reset();
        cbacObj.Reset();
        cbFTObj.ResetCrane();
    }
}
