/*
 * Moves the ball from this teleporter to the nearest Field_Teleporter2 object. Each frame four
 * short rays from half a unit above the pivot look for Ball_1. A hit plays the sound and the
 * disappear particles and calls ChangeFadding, which saves the BallController turn value, sets it
 * to 15 and starts a coroutine chain. WaitToDisappear snaps the ball to the rounded hit point and
 * hides its renderer. Wait then moves the ball to the target, shows it again, restores turn and
 * reopens detection.
 */
using UnityEngine;
using System.Collections;

public class TeleporterController : MonoBehaviour {

    ParticleSystem disappear;
    ParticleSystem appear;
    bool isTeleporter = false;

    GameObject Teleporter2;

    Vector3 teleporterPos;

    GameObject MainBall;

    AudioSource source;
    void Awake()
    {
        source = GetComponent<AudioSource>();
        source.clip = (AudioClip)Resources.Load("Sound/" + CSVParsing.soundList[27].ToString());
    }
    GameObject ball;
    MeshRenderer mt;

    float sizeOfRay = .1f;

    // Use this for initialization
    void Start () {
        Teleporter2 = FindClosestTeleporter();
        MainBall = GameObject.FindGameObjectWithTag("Ball");
        bcObj = MainBall.GetComponent<BallController>();
        ball = GameObject.FindGameObjectWithTag("Ball_1");
        mt = ball.GetComponent<MeshRenderer>();

        // The first ParticleSystem under each teleporter is used: this one's for leaving and the
        // target's for arriving.
        disappear = this.gameObject.GetComponentInChildren<ParticleSystem>();
        appear = Teleporter2.GetComponentInChildren<ParticleSystem>();
    }
	
	// Update is called once per frame
	void Update () {
        teleporterPos = new Vector3(this.transform.position.x, this.transform.position.y + .5f, this.transform.position.z);

        RaycastHit hitt;

        Ray faceRayBack = new Ray(teleporterPos, Vector3.back);
        Debug.DrawRay(teleporterPos, Vector3.back * sizeOfRay);

        Ray faceRayForward = new Ray(teleporterPos, Vector3.forward);
        Debug.DrawRay(teleporterPos, Vector3.forward * sizeOfRay);

        Ray faceRayLeft = new Ray(teleporterPos, Vector3.left);
        Ray faceRayRight = new Ray(teleporterPos, Vector3.right);
        Debug.DrawRay(teleporterPos, Vector3.right * sizeOfRay);
        Debug.DrawRay(teleporterPos, Vector3.left * sizeOfRay);

        // isTeleporter stays true from a hit until Wait finishes, so the ball is not captured
        // again during the transfer.
        if (!isTeleporter)
        {
            // 공이 텔레포터로 접근할때 생기는 레이
            // 뒤쪽
            if (Physics.Raycast(faceRayBack, out hitt, sizeOfRay) && hitt.collider.tag == "Ball_1")
            {

                source.Play();
                disappear.Play();

                ChangeFadding(hitt.collider.transform.position);

                isTeleporter = true;
            }
            // 앞쪽
            if (Physics.Raycast(faceRayForward, out hitt, sizeOfRay) && hitt.collider.tag == "Ball_1")
            {
                source.Play();
                disappear.Play();

                ChangeFadding(hitt.collider.transform.position);

                isTeleporter = true;
            }
            // 왼쪽
            if (Physics.Raycast(faceRayLeft, out hitt, sizeOfRay) && hitt.collider.tag == "Ball_1")
            {
                source.Play();
                disappear.Play();

                ChangeFadding(hitt.collider.transform.position);

                isTeleporter = true;
            }
            // 오른쪽
            if (Physics.Raycast(faceRayRight, out hitt, sizeOfRay) && hitt.collider.tag == "Ball_1")
            {
                source.Play();
                disappear.Play();

                ChangeFadding(hitt.collider.transform.position);

                isTeleporter = true;
            }
        }
        
	}

    // 가장 가까운 텔레포트 찾기
    GameObject FindClosestTeleporter()
    {
        GameObject[] gos;
        // 태그가 Field_Teleporter2인 오브젝트들을 gos에 저장
        gos = GameObject.FindGameObjectsWithTag("Field_Teleporter2");
        //거리를 비교할 기준으로 초기화
        GameObject closest = null;
        // Squared distances keep the same order as real distances without a square root, and
        // starting at infinity lets the first candidate win. If no object has the tag, null is
        // returned.
        float distance = Mathf.Infinity;
        // 텔레포터의 위치를 position에 저장
        Vector3 position = transform.position;

        // gos 배열을 순회
        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - position;
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = go;
                distance = curDistance;
            }
        }
        
        return closest;

    }

    // ball material 수정
    void ChangeFadding(Vector3 ballPos)
    {

        // The previous turn value is kept in a field so that Wait can put it back after the
        // transfer.
        turn = bcObj.turn;
        Debug.Log("Brfor" + bcObj.turn);
        bcObj.turn = 15;
        Debug.Log("after" + bcObj.turn);

        StartCoroutine(WaitToDisappear(1, ballPos));

        

        
    }

    IEnumerator WaitToDisappear(int duration, Vector3 ballPos)
    {

        // The loop runs duration + 1 times, so a duration of 1 gives two 0.05 s waits, about 0.1 s
        // in all.
        for (int i = 0; i <= duration; i++)
        {
            yield return new WaitForSeconds(.05f);
        }

        // x and z are rounded to whole units while y is kept, so (3.4, 0.5, 6.7) becomes (3, 0.5,
        // 7).
        Vector3 v = new Vector3 (Mathf.Round(ballPos.x),ballPos.y, Mathf.Round(ballPos.z));
        MainBall.transform.position = v;

        // These properties change the material's blending and depth writes before the renderer is
        // hidden; Wait writes the opposite values back.
        mt.material.SetFloat("_Mode", 3.0f);
        mt.material.SetInt("_ZWrite", 0);
        mt.material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
        mt.material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
        mt.enabled = false;
        StartCoroutine(Wait(1, ballPos));
    }

    IEnumerator Wait(int duration, Vector3 ballPos)
    {
        
        for (int i = 0; i <= duration; i++)
        {
            yield return new WaitForSeconds(.05f);
        }
        // The ball lands 0.2 above the height at which it entered, over the target's x and z.
        float vecy = ballPos.y + .2f;
        MainBall.transform.position = new Vector3(Teleporter2.transform.position.x, vecy, Teleporter2.transform.position.z);

        mt.enabled = true;


        mt.material.SetFloat("_Mode", 0.0f);
        mt.material.SetInt("_ZWrite", 1);
        mt.material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
        mt.material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);


        // turn is restored and isTeleporter cleared only at the end, so detection reopens after
        // the ball has arrived.
        bcObj.turn = turn;
        Debug.Log(bcObj.turn);

        isTeleporter = false;
        appear.Play();
    }

    BallController bcObj;
    int turn;
}
