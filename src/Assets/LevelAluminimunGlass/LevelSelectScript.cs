/*
 * Marks levels on the selection screen from the "Level N" unlock prefs and keeps the scroll view's
 * horizontal position across visits through "upos". It loads the chosen level scene, or the start
 * screen on Escape.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectScript : MonoBehaviour {
	int levelIndex;
	Image levelImage;
	public Sprite finsih;
	public Image unlocked;
	void Start(){
		CheckLockedLevels ();
		FindObjectOfType<ScrollRect>().horizontalNormalizedPosition = PlayerPrefs.GetFloat ("upos");
		u1Pos= FindObjectOfType<ScrollRect>().horizontalNormalizedPosition;
		Debug.Log (u1Pos+"\t"+u2Pos);
	}

	public void Selectlevel (string worldLevel) {
		u1Pos= FindObjectOfType<ScrollRect>().horizontalNormalizedPosition;
		u2Pos = u1Pos;
		PlayerPrefs.SetFloat ("upos", u2Pos);
		Debug.Log (u1Pos+"\t"+u2Pos);
		Application.LoadLevel ("Level"+worldLevel);
	}

	float u1Pos;
	public float u2Pos;
	public void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {

			Application.LoadLevel("StartScreen");
		}
	}
		
	/// <summary>
	/// If level i+1 is unlocked, button "Level i" gets the finished sprite and "LockedLevel i+1" is
	/// hidden; for example, "Level 8" = 1 marks level 7 and uncovers 8.
	/// </summary>
	void CheckLockedLevels () {
		for(int i=1;i<LevelLock.levels;i++)
		{
			levelIndex = i + 1;
			if(PlayerPrefs.GetInt("Level " + levelIndex.ToString()) == 1)
			{
				levelImage=GameObject.Find ("Level "+i.ToString()).GetComponent<Image>();
				levelImage.sprite=finsih;
				GameObject.Find ("LockedLevel "+(i+1)).SetActive(false);
			}
		}
	}
}
