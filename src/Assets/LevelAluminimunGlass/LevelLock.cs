/*
 * Creates a locked (0) "Level N" preference for N from 3 to 115 and leaves existing values
 * untouched.
 */
using UnityEngine;

public class LevelLock : MonoBehaviour {
	void Start () {
		LockLevels ();
	}
	public static int levels=115;
	int levelIndex;
	void LockLevels () {
		for(int i=2;i<levels;i++){
			levelIndex = i + 1;
			if(!PlayerPrefs.HasKey("Level " + levelIndex.ToString())){
				PlayerPrefs.SetInt("Level " + levelIndex.ToString(), 0);
			}
		}
	}
}
