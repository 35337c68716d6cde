/*
 * This shows a splash logo chosen by exact aspect ratio: 1024×768 matches 4:3 and 1280×800 matches
 * 16:10, while 1366×768 matches none and falls back to 16:9. Update raises alpha in FadeIn, lowers
 * it in FadeOut, and moves from FadeWaiting to FadeOut after waitTime. OnGUI draws the logo and
 * switches to FadeWaiting once alpha passes 1. In LoadNextLevelThenFadeOut mode the level loads at
 * full alpha and this object and camera are kept across the load to fade out over the new scene.
 * Otherwise the level loads once alpha drops below 0.
 */
using UnityEngine;


public class SplashScreen : MonoBehaviour {
	public enum SplashType { LoadNextLevelThenFadeOut=0, FadeOutThenLoadNextLevel=1 }
	public enum LogoPositioning { Centered=0, Stretched=1 }
	private enum FadeStatus { Paused=0, FadeIn=1, FadeWaiting=2, FadeOut=3}
	
	public string levelToLoad=string.Empty;        
	public float fadeSpeed = 0.3f;                    // How fast the image fades in and out.
	public float waitTime = 0.5f;                     // How long the image stays at the full fade level.
	public bool startAutomatically=true;
	public int guiDepth;
	public bool waitForInput;
	
	private FadeStatus status=FadeStatus.FadeIn;
	private Texture2D splashLogo;
	private Rect splashLogoPos=new Rect();
	private float timeFadingInFinished;
	public SplashType splashType;
	public Texture2D splashLogo16_9;
	public Texture2D splashLogo5_4;
	public Texture2D splashLogo16_10;
	public Texture2D splashLogo4_3;
	private float alpha=0.0f;
	private Camera oldCam;
	private GameObject oldCamGO;
	public LogoPositioning logoPositioning;       
	private bool loadingNextLevel = false;
	
	
	
	//******************************************************************************
	void Start () {
		//In WSA, Input.GetMouseButton( ), Input.GetTouch( count>2 ), Screen.autoorientaion,
		//  don't seem to work well, so we detect screensize/aspect ratio in code.
		//This default is 16:9
		//Set multiple starup splashscreen depending on the screensize at startup.
		
		if((double)Screen.width/Screen.height == (double)4/3)
			splashLogo=splashLogo4_3;
		else if((double)Screen.width/Screen.height == (double)16/10)
			splashLogo=splashLogo16_10;
		else if((double)Screen.width/Screen.height == (double)5/4)
			splashLogo=splashLogo5_4;
		else
			splashLogo=splashLogo16_9;
		
		// Update has no Paused case, so with startAutomatically off alpha stays 0 until
		// StartSplash is called.
		if(startAutomatically)
			status=FadeStatus.FadeIn;
		else status=FadeStatus.Paused;
		oldCam = Camera.main; 
		oldCamGO=Camera.main.gameObject;
		
		if(logoPositioning==LogoPositioning.Centered)
		{       
			// Centering subtracts half the logo size from half the screen: a 512×256 logo on
			// 1920×1080 is drawn at (704, 412) in GUI coordinates.
			splashLogoPos.x = (Screen.width * 0.5f)-((splashLogo.width) * 0.5f);
			splashLogoPos.y = (Screen.height * 0.5f)-((splashLogo.height) * 0.5f);
			splashLogoPos.width=splashLogo.width;
			splashLogoPos.height=splashLogo.height;
		}
		else
		{
			splashLogoPos.x = 0;
			splashLogoPos.y = 0;
			splashLogoPos.width=Screen.width;
			splashLogoPos.height=Screen.height;
		}
		
		if(splashType==SplashType.LoadNextLevelThenFadeOut)
		{
			DontDestroyOnLoad(this);
			DontDestroyOnLoad(Camera.main); 
		}
		if(Application.levelCount<=1 || levelToLoad==string.Empty)
			Debug.LogWarning("Invalid levelToLoad value.");
	}
	
	//******************************************************************************
	public void StartSplash()
	{
		status=FadeStatus.FadeIn;
	}
	
	//******************************************************************************
	void Update()
	{
		//press the Ignore button to start the lobby sooner
		if(!loadingNextLevel && (Input.GetKey(KeyCode.Escape) || Input.GetMouseButton(0)))
		{
			// Escape or a held left mouse button loads the level at once from any state, and the
			// flag keeps this to one load call.
			loadingNextLevel=true;
			Application.LoadLevel(levelToLoad);
		}
		
		switch (status)
		{
		case FadeStatus.FadeIn:
			// At the default fadeSpeed of 0.3, alpha changes by 0.3 per second, so a full fade in
			// or out takes about 3.3 s.
			alpha += fadeSpeed * Time.deltaTime;
			break;
		case FadeStatus.FadeWaiting:
			// With waitForInput set, the logo stays at full alpha until the skip input loads the
			// level.
			if(!waitForInput && Time.time >= (timeFadingInFinished + waitTime))
				status=FadeStatus.FadeOut;//finished action, switching to FadeOut
			break;
		case FadeStatus.FadeOut:
			alpha += -fadeSpeed * Time.deltaTime;
			break;
		}
	}
	
	//******************************************************************************
	void OnGUI()
	{
		GUI.depth = guiDepth;
		if(splashLogo != null)
		{
			// alpha is clamped only for drawing, because the checks below read its overshoot above
			// 1 and below 0.
			GUI.color=new Color(GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Clamp01(alpha));
			GUI.DrawTexture (splashLogoPos, splashLogo);
			
			if(alpha > 1)
			{
				status=FadeStatus.FadeWaiting;
				timeFadingInFinished = Time.time;
				alpha = 1;
				if(splashType==SplashType.LoadNextLevelThenFadeOut)
				{
					oldCam.depth = -1000; 
					if(!loadingNextLevel && Application.levelCount>=1 && levelToLoad!=string.Empty)
						Application.LoadLevel(levelToLoad);
					loadingNextLevel=true;
				}
			}
			if(alpha < 0)
			{
				if(splashType==SplashType.FadeOutThenLoadNextLevel)
				{
					if(Application.levelCount>=1 && levelToLoad!=string.Empty)
						Application.LoadLevel(levelToLoad);
				}
				else 
				{
					// In LoadNextLevelThenFadeOut mode the fade-out has finished over the new
					// scene, so the kept camera object and this component are removed.
					Destroy(oldCamGO); 
					Destroy (this);
				}
			}
		}
	}
	
	//******************************************************************************
	void OnLevelWasLoaded(int lvlIdx)
	{
		if(loadingNextLevel)
		{
			// This keeps the carried-over camera from adding its own audio listener and GUI layer
			// to the new scene.
			Destroy(oldCam.GetComponent<AudioListener>());
			Destroy(oldCam.GetComponent<GUILayer>());
		}
	}
	
	
	//******************************************************************************
	void OnDrawGizmos()
	{
		// Draws a half-transparent red unit cube at this object's position in the editor's scene
		// view.
		Gizmos.color = new Color(1.0f, 0.0f, 0.0f, 0.5f);
		Gizmos.DrawCube(transform.position, new Vector3(1, 1, 1));
	}
}
