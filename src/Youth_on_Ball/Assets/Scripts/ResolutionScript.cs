/*
 * Publishes the newest awakened instance statically and caches the screen's supported resolutions.
 */
using UnityEngine;

public class ResolutionScript : MonoBehaviour {
    public static ResolutionScript instance;
    public Resolution[] resolutions;

    void Awake()
    {
        instance = this;
        resolutions = Screen.resolutions;
    }
}
