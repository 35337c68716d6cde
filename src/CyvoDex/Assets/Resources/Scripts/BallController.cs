/*
 * Moves the player ball according to a numeric turn code that FixedUpdate reads on every physics
 * step. Code 15 freezes the body. Codes 0 and 5 to 8 push it along one world axis with a force
 * built from thrust. Codes 1 to 4 also lock the other horizontal axis and ease the ball onto a
 * whole-number lane. Other scripts steer the ball by writing turn, and StartLevel restores the
 * stored thrust and first direction. RestartLevel runs when the ball leaves the height band from
 * -3 to 8 and can also be called from outside; it puts the ball back at its spawn point and has
 * each tagged level piece reset itself.
 */
using UnityEngine;

public class BallController : MonoBehaviour
{
    public Rigidbody rb;
    public GameObject playBtn;
    public GameObject RestartBtn;
    public float thrust;
    [HideInInspector]
    public bool islevelPlayable;
    [HideInInspector]
    public int statsOfTurn;
    [Header("First Direction")]
    public int turn;
    [Header("Intial Thrust")]
    public float initialThrust;
    /// <summary>
    /// Spawn position, taken in Awake so it is recorded before any Start or physics step can move
    /// the ball; ResetLevelArgument teleports back here.
    /// </summary>
    private Vector3 initialPos1;
    int intialTurn;
    public GameObject startBarrier;
    StartGameScript sgObj;
    GameObject ring;

    private void Awake()
    {
        // Awake runs before every Start, so later scene setup cannot shift this captured position.
        initialPos1 = gameObject.transform.position;
    }

    void Start()
    {
        intialTurn = turn;
        // 15 is the stopped code, so FixedUpdate keeps every constraint frozen until StartLevel
        // runs.
        turn = 15;
        ring=GameObject.FindGameObjectWithTag("Ring");
        // Needs an active object named UIManager carrying StartGameScript; otherwise Find returns
        // null and this line throws.
        sgObj = GameObject.Find("UIManager").GetComponent<StartGameScript>();
        // Overwrites whatever Rigidbody was assigned in the inspector with the one on this object.
        rb = GetComponent<Rigidbody>();
        RestartBtn.SetActive(false);
    }

    // Update is called once per frame
    void Update()    
    {
        statsOfTurn = turn;
    }

    private void FixedUpdate()
    {
        Vector3 defaultThrust;
        // Only code 0 uses this vector, pushing along +X with the unrounded thrust.
        defaultThrust = new Vector3(thrust, 0, 0);
        //For Turns
        switch (turn)
        {
            // Only codes 1 to 4 assign new constraints, so codes 0 and 5 to 8 keep whatever
            // constraint mask the previous code left on the body.
            case 15: rb.constraints = RigidbodyConstraints.FreezeAll; break;

            // Codes 6 and 7 push along +Z and +X. RoundToInt turns a thrust of 2.6 into a force of
            // 3, while code 5 below uses the raw value.
            case 6: Vector3 Right = new Vector3(0, 0, Mathf.RoundToInt(thrust));
                rb.AddForce(Right); break;
            case 7: Vector3 Up = new Vector3(Mathf.RoundToInt(thrust), 0, 0);
                rb.AddForce(Up); break;
            case 8: 
                Vector3 Down = new Vector3(Mathf.RoundToInt(-thrust), 0, 0);
                rb.AddForce(Down); break;
            case 5: 
                Vector3 Left = new Vector3(0, 0, -thrust);
                rb.AddForce(Left); break;
            
                // Code 4 moves along -Z. Assigning constraints replaces the whole mask, so the
                // body ends up with only X position frozen.
                case 4:
                rb.constraints = RigidbodyConstraints.None;
                rb.constraints = RigidbodyConstraints.FreezePositionX;
                Vector3 down = new Vector3(0, 0, Mathf.RoundToInt(-thrust));
                // Snaps X to the nearest whole number, and the Lerp closes part of the gap each
                // step. Inside FixedUpdate, Time.deltaTime is the fixed step, so with 0.02 the
                // ball moves 4% of the way: from x 3.4 to 3.384 toward 3.
                Vector3 pos = new Vector3(Mathf.Round(transform.position.x), transform.position.y, transform.position.z);
                rb.transform.position = Vector3.Lerp(rb.transform.position, pos, Time.deltaTime * 2);
                rb.AddForce(down);
                break;
            // Code 3 is the same lane-keeping move as code 4 but pushes along +Z.
            case 3: Vector3 top = new Vector3(0, 0, Mathf.RoundToInt(thrust));
                rb.constraints = RigidbodyConstraints.None;
                rb.constraints = RigidbodyConstraints.FreezePositionX;
                Vector3 v3 = new Vector3(Mathf.Round(transform.position.x), transform.position.y, transform.position.z);
                rb.transform.position = Vector3.Lerp(rb.transform.position, v3, Time.deltaTime * 2);
                rb.AddForce(top);
                break;


                // Code 2 pushes along +X, freezes Z position, and eases Z toward its rounded value
                // instead of X.
                case 2: Vector3 right = new Vector3(Mathf.RoundToInt(thrust), 0, 0);
                rb.constraints = RigidbodyConstraints.None;
                rb.constraints = RigidbodyConstraints.FreezePositionZ;
                Vector3 v = new Vector3(transform.position.x, transform.position.y, Mathf.Round(transform.position.z));
                rb.transform.position = Vector3.Lerp(rb.transform.position, v, Time.deltaTime * 2);
                rb.AddForce(right);
                break;

                // Code 1 mirrors code 2 and pushes along -X.
                case 1: Vector3 front = new Vector3(Mathf.RoundToInt(-thrust), 0, 0);
                rb.constraints = RigidbodyConstraints.None;
                rb.constraints = RigidbodyConstraints.FreezePositionZ;
                Vector3 v1 = new Vector3(transform.position.x, transform.position.y, Mathf.Round(transform.position.z));
                rb.transform.position = Vector3.Lerp(rb.transform.position, v1, Time.deltaTime * 2);
                rb.AddForce(front);
                break;

            case 0:
                rb.AddForce(defaultThrust);
                break;
            // Codes 9 to 14 and any other value not listed apply no force and leave the
            // constraints as they are.
            default:
                break;
        }
        // Both height checks run on every physics step whatever the turn code is, so falling below
        // -3 or rising above 8 restarts the level.
        if (gameObject.transform.position.y < -3)
        {
            
            RestartLevel();
        }
        if (gameObject.transform.position.y>8)
        {
            RestartLevel();
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        // Only hides the ring's mesh; the ring object stays active so ResetRing can find it by tag
        // and show it again.
        if (col.gameObject.tag=="Ring")
        {
            col.gameObject.GetComponent<MeshRenderer>().enabled = false;
        }
    }

    /// <summary>
    /// Brings back the thrust that ResetLevelArgument set to zero and the first direction saved in
    /// Start. The ball then starts moving on the next physics step.
    /// </summary>
    public void StartLevel()
    {
        thrust = initialThrust;
        turn = intialTurn;
        //UIManager Part
        sgObj.CloseMenu();
        islevelPlayable = true;
        //Remove play button add Retsart button
        playBtn.SetActive(false);
        RestartBtn.SetActive(true);
    }

    /// <summary>
    /// Puts the ball back to its stopped state: zero thrust, code 15, spawn position, and every
    /// constraint frozen.
    /// </summary>
    public void ResetLevelArgument()
    {//Reset to default
        thrust = 0;
        turn = 15; //15 means level is stop
        islevelPlayable = false;
        gameObject.transform.position = initialPos1;
        rb.constraints = RigidbodyConstraints.FreezeAll;
    }

    /// <summary>
    /// Resets the ball first and then each family of level pieces, and finally swaps the restart
    /// button for the play button.
    /// </summary>
    public void RestartLevel()
    {
        ResetLevelArgument();
        
        ResetPowerUP();

        ResetCraneBase();

        ResetJump();

        ResetPlume();

        ResetBarrier();

        ResetSwitch();

        ResetRing();

        ResetTrap();

        ResetThrustLossyPart();

        RestartBtn.SetActive(false);   
        playBtn.SetActive(true);
        

    }
    //Reset functions--------------------------
    void ResetPowerUP()
    {
        // FindGameObjectsWithTag returns only active objects, and each one found must carry the
        // named component. A missing component makes GetComponent return null and throws, which
        // ends the rest of the reset.
        GameObject[] LA = GameObject.FindGameObjectsWithTag("PowerUp");
        foreach (var item in LA)
        {
            item.GetComponent<PowerUpController>().Reset();
        }

        //For PartSetting
        GameObject[] PS = GameObject.FindGameObjectsWithTag("PartSetting");
        foreach (var item in PS)
        {
            item.GetComponent<PartCreator>().ResetPartSetting();
        }
    }

    /// <summary>
    /// Resets the crane bases, both main sides of each crane through CraneControllerForFirstTime,
    /// the ball attach points and the glow parts.
    /// </summary>
    void ResetCraneBase()
    {
        GameObject[] LA = GameObject.FindGameObjectsWithTag("CraneRightBase");
        foreach (var item in LA)
        {
            item.GetComponent<CraneBaseController>().Reset();
        }

        GameObject[] RightCrane = GameObject.FindGameObjectsWithTag("CraneRightMainSide");
        foreach (var item1 in RightCrane)
        {
            item1.GetComponent<CraneControllerForFirstTime>().ResetCrane();
        }
        GameObject[] LeftCrane = GameObject.FindGameObjectsWithTag("CraneLeftMainSide");
        foreach (var item2 in LeftCrane)
        {
            item2.GetComponent<CraneControllerForFirstTime>().ResetCrane();
        }

        GameObject[] AttachCrane = GameObject.FindGameObjectsWithTag("CraneBallAttach");
        foreach (var item3 in AttachCrane)
        {
            item3.GetComponent<CraneBallAttachController>().Reset();
        }

        GameObject[] GlowPart = GameObject.FindGameObjectsWithTag("GlowPart");
        foreach (var item4 in GlowPart)
        {
            item4.GetComponent<GlowPartController>().Reset();
        }
    }

    /// <summary>
    /// Undoes the hiding done in OnTriggerEnter for every active ring.
    /// </summary>
    void ResetRing()
    {
        GameObject[] R = GameObject.FindGameObjectsWithTag("Ring");
        foreach (var item in R)
        {
            item.GetComponent<MeshRenderer>().enabled = true;
        }
    }

    void ResetJump()
    {
        GameObject[] LB = GameObject.FindGameObjectsWithTag("SpringFinal");
        foreach (var item in LB)
        {
            item.GetComponent<SpringController>().Reset();
        }
    }

    void ResetPlume()
    {
        GameObject[] P = GameObject.FindGameObjectsWithTag("Plume");
        foreach(var item in P)
        {
            item.GetComponent<PlumeController>().Reset();
        }

        // Catapults are reset here, found by the CatHitFinale tag.
        GameObject[] CH = GameObject.FindGameObjectsWithTag("CatHitFinale");
        foreach (var item in CH)
        {
            item.GetComponent<CatapultController>().Reset();
        }
    }
    void ResetTrap()
    {
        GameObject[] T = GameObject.FindGameObjectsWithTag("Trap");
        foreach(var item in T)
        {
            item.GetComponent<TrapController>().Reset();
        }
    }

    void ResetBarrier()
    {
        GameObject[] FB = GameObject.FindGameObjectsWithTag("Field_Barrier");
        foreach(var item in FB)
        {
            item.GetComponent<BarrierController>().Reset();
        }
        // Both the glass edge and the rail curve tags are reset through GlassTubeEdgeController.
        GameObject[] GTE = GameObject.FindGameObjectsWithTag("GlassEdgeMiddle");
        foreach(var item in GTE)
        {
            item.GetComponent<GlassTubeEdgeController>().Reset();
        }
        GameObject[] RC = GameObject.FindGameObjectsWithTag("Field_RailCurve");
        foreach(var item in RC)
        {
            item.GetComponent<GlassTubeEdgeController>().Reset();
        }
    }

    void ResetSwitch()
    {
        GameObject[] FS = GameObject.FindGameObjectsWithTag("Field_Switch");
        foreach(var item in FS)
        {
            item.GetComponent<SwitchController>().Reset();
        }
    }
    //Reset functions

    void ResetThrustLossyPart()
    {
        // Resets the water, mud and rubber plate pieces.
        GameObject[] WP = GameObject.FindGameObjectsWithTag("Water_Main");
        foreach(var item in WP)
        {
            item.GetComponent<WaterPlateController>().Reset();
        }
        GameObject[] MC = GameObject.FindGameObjectsWithTag("Mud_Main");
        foreach(var item in MC)
        {
            item.GetComponent<MudController>().Reset();
        }
        GameObject[] RP = GameObject.FindGameObjectsWithTag("Plate_Rubber");
        foreach(var item in RP)
        {
            item.GetComponent<RubberPlateController>().Reset();
        }
    }

    /// <summary>
    /// Returns true while thrust is no more than its starting value. For example, with
    /// initialThrust 5, a thrust of 5 gives true and 5.1 gives false.
    /// </summary>
    public bool CheckThrust()
    {
        if (thrust > initialThrust)
        {
            return false;
        }
        return true;
    }
}
