using UnityEngine;

public class FaddingScene : MonoBehaviour
{


    public Texture2D fadeOutTexture; //fading picture
    public float fadeSpeed;       // the speed that fadding will be done in this
  




    private int drawDepth = -1000; // the order of fadding in the screen

    /// <summary>
    /// Alpha starts at 1 with fadeDir -1, so each scene starts covered and fades to clear.
    /// </summary>
    private float alpha = 1.0f;    // the insensitivity of the fadding
    private int fadeDir = -1;      // the directin of fadding


void OnGUI()
{
    // With fadeSpeed 0.8, a full fade takes 1.25 s; the clamp holds alpha between 0 and 1.
    alpha += fadeDir * fadeSpeed * Time.deltaTime;

    alpha = Mathf.Clamp01(alpha);

    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
    // Lower GUI.depth is drawn on top, so -1000 puts the texture over other OnGUI drawing.
    GUI.depth = drawDepth;
    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);

}

/// <summary>
/// Direction 1 fades to covered and -1 fades to clear; fadeSpeed is returned to the caller.
/// </summary>
public float BeginFade(int direction)
{
    fadeDir = direction;
    return (fadeSpeed);
}

    void OnLevelWasLoaded()
    {
        BeginFade(-1);
    }

	
	
	}
