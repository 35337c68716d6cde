/*
 * Ends a level. It disables the HUD buttons, and on unlock it marks the current scene finished,
 * unlocks the next one in PlayerPrefs and returns to "World1"; "Level115" loads "Credit" instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level1Script: MonoBehaviour {

	protected string currentLevel;
	protected int levelIndex;
	string lastUnlcokLevel;
	public Button Levelmap;
	public Button Setting;
	public Button play;
	public Button menu;
	public Button Stop;
	public Button inventory;
	void Start () {
		currentLevel = Application.loadedLevelName;
	}

	public void OnClickUnlock () {
		if(currentLevel=="Level115")
			Application.LoadLevel ("Credit");
		else
		UnlockLevels ();
	}
	public void ButttonUnInteractable(){
		Debug.Log ("fdgd");
		Levelmap.interactable = false;
		Setting.interactable = false;
		play.interactable = false;
		menu.interactable = false;
		inventory.interactable = false;
		Stop.interactable = false;
	}

	/// <summary>
	/// Example: in "Level7" the loop matches i = 7, sets "FinishLevel 7" and "Level 8" to 1 and
	/// stores "Level8" as LastLevel. A scene name that matches no i from 1 to 114 changes no prefs.
	/// </summary>
	protected void UnlockLevels () {
		for(int i=1;i<LevelLock.levels;i++)
		{
			if(currentLevel == "Level"+i.ToString())
			{
				levelIndex = i + 1;
				PlayerPrefs.SetInt ("FinishLevel " + i.ToString (), 1);
				PlayerPrefs.SetInt("Level " + levelIndex.ToString(), 1);
				AddLastUnlockedLevelToPrefs ();
			}
		}
		Application.LoadLevel("World1");
	}

	void AddLastUnlockedLevelToPrefs () {
		PlayerPrefs.SetString ("LastLevel", "Level"+levelIndex.ToString());
	}
}
