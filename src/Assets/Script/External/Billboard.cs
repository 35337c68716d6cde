/*
 * Turns this object to face the main camera every frame, after movement updates.
 */
using UnityEngine;


public class Billboard : MonoBehaviour
{

    void LateUpdate()
    {
        transform.LookAt(Camera.main.transform.position);
    }
}
