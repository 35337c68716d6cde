/*
 * Acts as a directional floor switch. Each frame it casts four short rays from half a unit above
 * its pivot, and a Ball_1 hit records that side and calls SwitchControl. The switch fires only
 * when the hit side matches its rounded y rotation. Firing plays a sound, starts the animation,
 * sets switchOn on every Field_Barrier object and disables the MeshCollider. Wait restores the
 * collider, flag and barriers after about five seconds, and Reset does the same at once.
 */
using UnityEngine;
using System.Collections;

public class SwitchController : MonoBehaviour {

    public Animator anim;
    private GameObject Barrier;

    AudioSource source;

    void Awake()
    {
        source = GetComponent<AudioSource>();
        // The clip's file name is read from CSVParsing.soundList and loaded from the Sound folder
        // under Resources.
        source.clip = (AudioClip)Resources.Load("Sound/" + CSVParsing.soundList[25].ToString());
    }

    Ray faceRayBack, faceRayForward, faceRayLeft, faceRayRight;

    /// <summary>
    /// The rays reach only 0.15 units, so the ball must nearly touch a face to register.
    /// </summary>
    float sizeOfRay = .15f;
    string side;
    bool isSwitch;
    bool Stopped;
    Vector3 switchPos;

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        

        switchPos = new Vector3(this.transform.position.x, this.transform.position.y + .5f, this.transform.position.z);

        RaycastHit hitt;

        Ray faceRayBack = new Ray(switchPos, Vector3.back);
        Debug.DrawRay(switchPos, Vector3.back * sizeOfRay);

        Ray faceRayForward = new Ray(switchPos, Vector3.forward);
        Debug.DrawRay(switchPos, Vector3.forward * sizeOfRay);

        Ray faceRayLeft = new Ray(switchPos, Vector3.left);
        Ray faceRayRight = new Ray(switchPos, Vector3.right);
        Debug.DrawRay(switchPos, Vector3.right * sizeOfRay);
        Debug.DrawRay(switchPos, Vector3.left * sizeOfRay);

        


        // isSwitch blocks detection while it is set. SwitchControl sets it from the collider state
        // after each call.
        if (!isSwitch)
        {
            // 공이 스위치로 접근할때 생기는 레이
            // 뒤쪽
            if (Physics.Raycast(faceRayBack, out hitt, sizeOfRay) && hitt.collider.tag == "Ball_1")
            {
                side = "back";
                isSwitch = true;
                SwitchControl();
            }
            // 앞쪽
            if (Physics.Raycast(faceRayForward, out hitt, sizeOfRay) && hitt.collider.tag == "Ball_1")
            {
                side = "forward";
                isSwitch = true;
                SwitchControl();
            }
            // 왼쪽
            if (Physics.Raycast(faceRayLeft, out hitt, sizeOfRay) && hitt.collider.tag == "Ball_1")
            {
                side = "Left";
                isSwitch = true;
                SwitchControl();
            }
            // 오른쪽
            if (Physics.Raycast(faceRayRight, out hitt, sizeOfRay) && hitt.collider.tag == "Ball_1")
            {
                side = "Right";
                isSwitch = true;
                SwitchControl();
            }
        }
    }

    void SwitchControl()
    {
        // y축 회전값이 0일때가 디폴트 방향이다
        // 디폴트 방향에서 뒤로 나오는 레이가 통과 될 시 스위치 on

        if(Mathf.RoundToInt(this.gameObject.transform.eulerAngles.y) % 360 == 0)
        {
            if(side == "back")
            {
                source.Play();

                anim.SetBool("triggerOn", true);
                BarrierSwitchOn();
                Debug.Log(this.gameObject.GetComponent<Collider>());
                this.gameObject.GetComponent<MeshCollider>().enabled = false;

                StartCoroutine(Wait(5));
            }
            if(side == "forward")
            {
                Debug.Log("Nothing Happend");
            }
        }
        if (Mathf.RoundToInt(this.gameObject.transform.eulerAngles.y) == 180)
        {
            if (side == "back")
            {
                Debug.Log("Nothing Happend");
            }
            if (side == "forward")
            {
                source.Play();
                anim.SetBool("triggerOn", true);
                BarrierSwitchOn();
                Debug.Log(this.gameObject.GetComponent<Collider>());
                this.gameObject.GetComponent<MeshCollider>().enabled = false;

                StartCoroutine(Wait(5));
            }
        }
        if (Mathf.RoundToInt(this.gameObject.transform.eulerAngles.y) == 90)
        {
            if (side == "Left")
            {
                source.Play();

                anim.SetBool("triggerOn", true);
                BarrierSwitchOn();
                Debug.Log(this.gameObject.GetComponent<Collider>());
                StartCoroutine(Wait(5));
                this.gameObject.GetComponent<MeshCollider>().enabled = false;
            }
            if (side == "Right")
            {
                Debug.Log("Nothing Happend");
            }
        }
        if (Mathf.RoundToInt(this.gameObject.transform.eulerAngles.y) == 270)
        {
            if (side == "Left")
            {
                Debug.Log("Nothing Happend");
            }
            if (side == "Right")
            {
                source.Play();
                anim.SetTrigger("triggerOn");
                
                BarrierSwitchOn();
                
                Debug.Log(this.gameObject.GetComponent<Collider>());

                StartCoroutine(Wait(5));
                this.gameObject.GetComponent<MeshCollider>().enabled = false;
            }
        }
        // When a matching side fired, the collider is off and isSwitch stays true until Wait or
        // Reset runs. A non-matching side leaves the collider on, which clears isSwitch so the
        // next frame can detect again.
        isSwitch = !this.gameObject.GetComponent<MeshCollider>().enabled;
    }

    /// <summary>
    /// Waits one second per step for duration steps, so Wait(5) takes about five seconds. It then
    /// re-enables the collider, clears isSwitch, fires ResetTrigger and turns the barriers off.
    /// </summary>
    IEnumerator Wait(int duration)
    {
        Stopped = false;
        for (int i = 1; i <= duration; i++)
        {
            if (!Stopped)
            {
                yield return new WaitForSeconds(1);
            }
            
        }
            this.gameObject.GetComponent<MeshCollider>().enabled = true;
            isSwitch = false;
            anim.SetTrigger("ResetTrigger");
            BarrierSwitchOff();
        
        
        
    }

    /// <summary>
    /// Every object tagged Field_Barrier must carry a BarrierController, since the GetComponent
    /// result is used directly.
    /// </summary>
    void BarrierSwitchOn()
    {
        GameObject[] go = GameObject.FindGameObjectsWithTag("Field_Barrier");
        foreach(GameObject gos in go)
        {
            gos.GetComponent<BarrierController>().switchOn = true;
        }
    }
    void BarrierSwitchOff()
    {
        GameObject[] go = GameObject.FindGameObjectsWithTag("Field_Barrier");
        foreach (GameObject gos in go)
        {
            gos.GetComponent<BarrierController>().switchOn = false;
        }
    }
    /// <summary>
    /// Restores the idle state immediately. Setting Stopped makes a running Wait skip its remaining
    /// delays.
    /// </summary>
    public void Reset()
    {
        this.gameObject.GetComponent<MeshCollider>().enabled = true;
        isSwitch = false;
        Stopped = true;
        anim.ResetTrigger("ResetTrigger");
        BarrierSwitchOff();
    }
}
