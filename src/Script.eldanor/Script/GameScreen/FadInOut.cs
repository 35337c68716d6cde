using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadInOut : MonoBehaviour {
	public float fadeSpeed = 0.5f;
	public bool isTimeOver;
	bool sceneStarting;
	

	// Update is called once per frame
	void Update () {
        // A click or Escape skips straight to StartScreen.
        if (Input.GetMouseButton(0) || Input.GetKeyDown(KeyCode.Escape))
        {

            Application.LoadLevel("StartScreen");
        }
		// isTimeOver latches so the wait coroutine starts only once.
		if (!isTimeOver)
		{
			StartCoroutine(Wait(3)); //start time planing and estimate limit

			isTimeOver = true; 
			
		}
		
		
		if (sceneStarting)
			StartScene();
		
		
	}
	void FadeToClear(){
		
		
		
		// Lerp the colour of the texture between itself and transparent.
		GetComponent<Image>().color = Color.Lerp(GetComponent<Image>().color, Color.clear, fadeSpeed * Time.deltaTime);
		
		
		
	}
	
	void FadeToBlack(){
		
		// Lerp the colour of the texture between itself and black.
		GetComponent<Image>().color = Color.Lerp(GetComponent<Image>().color, Color.black, fadeSpeed * Time.deltaTime);
	}
	
	void StartScene()
	{

		FadeToClear();
		
		// Lerp only approaches clear and never reaches zero alpha, so 0.05 ends the fade and the
		// color is then set exactly.
		if(GetComponent<Image>().color.a <= 0.05f){
			
			GetComponent<Image>().color = Color.clear;
			sceneStarting = false;
			Application.LoadLevel("StartScreen");
		}
	}
	
	IEnumerator Wait(int duration)
	{
		// With i <= duration the loop waits duration + 1 times, so Wait(3) takes about 4 seconds
		// before fading starts.
		for(int i = 0; i <= duration; i++)
		{
			yield return new WaitForSeconds(1) ;
			
		}

		 sceneStarting=true;
	}
}
