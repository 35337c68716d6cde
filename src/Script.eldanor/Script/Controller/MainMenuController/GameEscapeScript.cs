/*
 * On releasing Escape, calls OpenSureToExitMenu on the StartGameScript attached to this object,
 * unless its SettingMenu is active.
 */
using UnityEngine;

public class GameEscapeScript : MonoBehaviour {


    private StartGameScript sgsObj;
	// Use this for initialization
	void Start () {

       sgsObj = this.gameObject.GetComponent<StartGameScript>();
	
	}

   

    void Update()
    {

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!sgsObj.SettingMenu.activeInHierarchy)
            { sgsObj.OpenSureToExitMenu(); }

       
        }

        
       


    }
}
