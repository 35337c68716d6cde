/*
 * Handles the menu buttons of the start screen and the levels: it loads scenes, slides the dialog
 * in and out, and opens the confirmation and settings panels. Inside a level, opening a panel
 * pauses play: it saves the ball's thrust in currentThrust, stops part movement and sets thrust to
 * 0. The matching close restores the saved thrust.
 */
using UnityEngine;

public class StartGameScript : MonoBehaviour {
	//**********For Menu and quit game*******
	protected string currentLevel;
	
	public bool isMenuOpen;
	public Animator dialog;
	public GameObject Inventory;
	
	public GameObject SettingMenu;
	public GameObject SureToWantExit;
	public GameObject SureToWantRefresh;
	//**********For Play and Stop Game (Pause)
	BallController bcObj;
	PartCreator pcObj;
	
	public float currentThrust;
	string ButtonName="StartScreen";
	[Header("Level Name Text")]
	public UnityEngine.UI.Text levelText;

	public Rect rect;
	
	public float u2Pos;
	
	// Use this for initialization
	void Start () 
	{
		currentLevel=Application.loadedLevelName;
		levelText.text=currentLevel;
		
		// bcObj and pcObj are only looked up outside StartScreen, so the pause and restore methods
		// below work only in level scenes.
		if(!currentLevel.Equals("StartScreen"))
		{

			bcObj=GameObject.Find("Ball_Default").GetComponent("BallController") as BallController;
			pcObj=GameObject.Find("Part").GetComponent("PartCreator") as PartCreator;
		}
		
		// This uses the display's resolution, not the window size. Input.mousePosition starts at
		// the bottom left, so on 1920×1080 the rect covers 1700×903 from that corner, leaving out
		// a 220-pixel column on the right and a 177-pixel band at the top.
		rect=new Rect(0f,0f,Screen.currentResolution.width-220f,Screen.currentResolution.height-177f);
	}

	public void Update(){
		if(Input.GetMouseButtonDown(0)&&isMenuOpen && rect.Contains(Input.mousePosition)){
			CloseMenu();
		}
	}
	
	
	/// <summary>
	/// With no saved LastLevel the game starts at Level1; otherwise the saved scene name is loaded.
	/// </summary>
	public void StartFirstLevel()
	{
		//For Starting with last open Level
		//Starting from Level 1.
		if(!PlayerPrefs.HasKey("LastLevel"))
		{
			Application.LoadLevel("Level1");
		}
		else
			Application.LoadLevel(PlayerPrefs.GetString("LastLevel"));
	}
	
	public void OpenMenu()
	{
		
		isMenuOpen = true;
		//UnOcclude Dialog
		dialog.enabled = true;
		
		//Move Dialog To Y80 position
		dialog.SetBool("isHidden", false);
	}
	
	
	public void CloseMenu()
	{
		
		isMenuOpen = false;
		
		//Menue Button
		//Move Dialog To Y80 position
		dialog.SetBool("isHidden", true);
	}
	
	
	public void  openMenuLevel()
	{
		Application.LoadLevel("World1");			//For Level view menu
		
	}
	
	
	
	public void  openSettingMenu()
	{
		// Thrust is saved before it is set to 0; in the reverse order, closing the panel would
		// restore 0.
		currentThrust=bcObj.thrust;
		pcObj.isMoveOn=false;
		pcObj.SetPartSettingInActive();
		bcObj.thrust=0;
		SettingMenu.SetActive(true);
	}
	
	public void  closeSettingMenu()
	{
		
		SettingMenu.SetActive(false);
		bcObj.thrust=currentThrust;
		
		// The index saved under ResolIteam picks an entry of
		// ResolutionScript.instance.resolutions, and it is 0 when the key is missing. That entry
		// is applied full screen and its size is saved.
		Resolution chosen=ResolutionScript.instance.resolutions[PlayerPrefs.GetInt("ResolIteam")];
		Screen.SetResolution(chosen.width,chosen.height,true);
		
		PlayerPrefs.SetInt ("CurrentWidth",chosen.width);
		PlayerPrefs.SetInt ("CurrentHeight",chosen.height);
	}
	public void OpenCredit(){
		Application.LoadLevel ("Credit");
	}
	public void OpenSetting()
	{
		Application.LoadLevel ("SettingMenu");
	}
	
	#region Exit Game
	public void  OpenSureToExitMenu()
	{
		//for setting time 
		
		currentThrust=bcObj.thrust;
		pcObj.isMoveOn=false;
		pcObj.SetPartSettingInActive();
		bcObj.thrust=0;
		
		SureToWantExit.SetActive(true);
	}
	
	public void OpenMenuToExit(string WheretoGo)
	{

		ButtonName = WheretoGo;
		
		OpenSureToExitMenu();
	}
	
	public void CloseSureToWantToExitMenu()
	{
		
		SureToWantExit.SetActive(false);
		bcObj.thrust=currentThrust;
	}
	
	public void PressYes()
	{
		// ButtonName starts as StartScreen and is set by OpenMenuToExit; any value other than
		// StartScreen or LevelMap makes Yes do nothing.
		if(ButtonName.Equals("StartScreen"))
		{
			Application.LoadLevel("StartScreen");
		}
		if(ButtonName.Equals ("LevelMap"))
		{
			Application.LoadLevel("World1");
		}
		
	}
	
	public void ExitGame()
	{
		Application.Quit();
	}
	#endregion
	
	#region Reload The Level
	
	
	public void  OpenMenuToRefresh()
	{
		currentThrust=bcObj.thrust;
		pcObj.isMoveOn=false;
		pcObj.SetPartSettingInActive();
		bcObj.thrust=0;
		
		SureToWantRefresh.SetActive(true);
	}
	
	public void  CloseMenuToRefresh()
	{
		
		SureToWantRefresh.SetActive(false);
		bcObj.thrust=currentThrust;
		
	}
	
	public void PressYesR()
	{
		// Reloads the current scene by its build index.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	#endregion
}
