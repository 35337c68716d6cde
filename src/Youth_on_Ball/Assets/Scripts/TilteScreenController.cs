/*
 * Swaps between the main panel and an exit confirmation panel; only the Yes button quits the
 * application.
 */
using UnityEngine;

public class TilteScreenController : MonoBehaviour
{
    public GameObject suretoWantExit;
    public GameObject Panel;

    public void QuitButton()
    {
        Panel.SetActive(false);
        suretoWantExit.SetActive(true);
    }
    public void YesButton()
    {
        Application.Quit();
    }
    public void NoButton()
    {
        suretoWantExit.SetActive(false);
        Panel.SetActive(true);
    }
    
}
