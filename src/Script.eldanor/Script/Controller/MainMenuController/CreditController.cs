/*
 * Returns to the StartScreen scene when OpenStartScreenMenu is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditController : MonoBehaviour 
{


  
	public void OpenStartScreenMenu()
	{
                Application.LoadLevel("StartScreen");

	}


}
