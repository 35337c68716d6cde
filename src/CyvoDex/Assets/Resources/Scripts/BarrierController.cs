/*
 * Opens a barrier through its animator and plays a sound when another script sets switchOn. It
 * then closes the barrier after a countdown measured in whole seconds. A new switchOn during the
 * countdown extends the countdown, and Reset cuts it short.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BarrierController : MonoBehaviour
{
    public Animator anim;
    public bool switchOn;
    bool stopped = false;
    AudioSource source;
    bool FirstTime;
    int time;
    int dur;
    /// <summary>
    /// Update starts the barrier only when switchOn is set and FirstTime is false. While a
    /// countdown runs, the Wait coroutine is what consumes a new switchOn.
    /// </summary>
    void Awake()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (switchOn&&FirstTime==false)
        {
            FirstTime = true;
            StartAnim();
            
        }
    }

    private void Start()
    {
        source = GetComponent<AudioSource>();
        // The clip comes from Resources under Sound/ and is named by entry 7 of
        // CSVParsing.soundList; that list needs at least eight entries.
        source.clip = (AudioClip)Resources.Load("Sound/" + CSVParsing.soundList[7].ToString());
    }

    void StartAnim()
    {
        anim.SetTrigger("isSwitchOn");
        switchOn = false;
        source.Play();
        // Stopping earlier coroutines keeps only one countdown alive, so two close triggers cannot
        // fire.
        StopAllCoroutines();
        StartCoroutine(Wait(5));
        
    }

    IEnumerator Wait(int duration)
    {
        stopped = false;
        dur = duration;
        // dur can grow while the loop runs. If switchOn is set again at i = 3, dur becomes 7, so
        // the barrier closes about 7 seconds after opening instead of 5.
        for (int i = 1; i <= dur; i++)
        {
            // When stopped is true no yield happens, so the remaining iterations finish at once
            // and the coroutine fires isSwitchOff when it next resumes.
            if (stopped==false)
            {
                if (switchOn)
                {
                    switchOn = false;
                    dur = i + 4;
                }
                yield return new WaitForSeconds(1);
            }
        }
        anim.SetTrigger("isSwitchOff");
        FirstTime = false;
        
    }

    /// <summary>
    /// Clears any pending isSwitchOff and tells a running countdown to stop. The countdown still
    /// sets isSwitchOff when it ends.
    /// </summary>
    public void Reset()
    {
        anim.ResetTrigger("isSwitchOff");
        stopped = true;
        switchOn = false;
        FirstTime = false;
    }

}
