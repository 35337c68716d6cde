/*
 * Shows the menu, inventory and two confirmation windows in the chosen language by copying entries
 * of CSVParsing.languageList into the assigned Text fields. The language index comes from the
 * "LanguageIteam" preference, or is 1 when that preference was never saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageLoadInCanvasScript: MonoBehaviour {

	public int languageName;
	[Header("Menu Panel Text")]
	public Text levelMap;
	public Text setting;
	public Text menu;
	public Text play;
	public Text secondPlay;
	[Header("Inventory")]
	public Text inventory;
	public Text close;
	[Header("AreYouSureWindow")]
	public Text aysTitle;
	public Text aysContent;
	public Text Yes;
	public Text No;
	[Header("AreYouSureWindow")]
	public Text aysTitleR;
	public Text aysContentR;
	public Text YesR;
	public Text NoR;
	void Awake () {
		if(!PlayerPrefs.HasKey("LanguageIteam"))
		{
			languageName=1;
		}
	}
	/// <summary>
	/// Runs every physics step, so a language saved elsewhere appears without any notification; the
	/// prefs read and all fifteen assignments repeat each time.
	/// </summary>
	void FixedUpdate () {
		if(PlayerPrefs.HasKey("LanguageIteam"))
		{
			languageName=PlayerPrefs.GetInt("LanguageIteam");
		}
		levelMap.text = CSVParsing.languageList[languageName][7];
		setting.text = CSVParsing.languageList[languageName][3];
		play.text = CSVParsing.languageList[languageName][1];
		secondPlay.text=CSVParsing.languageList[languageName][2];
		inventory.text=CSVParsing.languageList[languageName][8];
		close.text=CSVParsing.languageList[languageName][9];
		aysTitle.text=CSVParsing.languageList[languageName][30];
		aysContent.text=CSVParsing.languageList[languageName][31];
		Yes.text=CSVParsing.languageList[languageName][26];
		No.text=CSVParsing.languageList[languageName][27];
		// The second window reuses the first window's title and yes/no entries and differs only in
		// its content entry, 136 instead of 31.
		aysTitleR.text=CSVParsing.languageList[languageName][30];
		aysContentR.text=CSVParsing.languageList[languageName][136];
		YesR.text=CSVParsing.languageList[languageName][26];
		NoR.text=CSVParsing.languageList[languageName][27];
		menu.text=CSVParsing.languageList[languageName][29];

	}
}
