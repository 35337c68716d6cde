/*
 * Plays impact sounds for the object it sits on and stops it at walls. It expects at least two
 * AudioSources. The first plays for wall, glass and rail contacts, and the second plays for rings
 * whose renderer is enabled.
 */
using UnityEngine;
using System.Collections;

public class collisionScript : MonoBehaviour {

    public AudioSource[] sounds;
    BallController bcObj;
    public string side;
    public string secondSide;
    public int CountOfCranePass;
    void Awake()
    {
        sounds = gameObject.GetComponents<AudioSource>();
    }

    AudioSource source1, source2;

    void Start() {
        // The ball controller is found by the object name Ball_Default, so that object must exist
        // when this starts.
        bcObj = GameObject.Find("Ball_Default").GetComponent<BallController>();
        source1 = sounds[0];
        source2 = sounds[1];
        source1.clip = (AudioClip)Resources.Load("Sound/" + CSVParsing.soundList[15].ToString());
        source2.clip = (AudioClip)Resources.Load("Sound/" + CSVParsing.soundList[29].ToString());
    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Wall")
        {
            // FreezeAll locks position and rotation on every axis, so the object stops dead at the
            // wall.
            this.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            bcObj.thrust = 0;
            source1.Play();

        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Glass")
        {
            source1.Play();
        }
        if (col.gameObject.tag == "Rail")
        {
            source1.Play();
        }

        if (col.gameObject.tag == "Ring" && col.gameObject.GetComponent<MeshRenderer>().enabled)
        {
            source2.Play();
        }
        
    }
    IEnumerator Wait(int duration, Collider bc)
    {
        for (int i = 0; i <= duration; i++)
        {
            yield return new WaitForSeconds(1);
        }
        bc.enabled = true;
    }
}
