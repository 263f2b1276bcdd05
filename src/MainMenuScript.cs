/*
 * Runs the start menu with Unity's immediate-mode GUI, switching between a main screen and an exit
 * screen through the shared wantToExit flag. Update sets the flag when Escape is pressed, and
 * OnGUI reads it on each GUI event to choose which screen to draw and to handle clicks. Most
 * buttons first ask the AdmobManager on the same object to show an interstitial. They then open a
 * link, change the flag, or quit after a delay. The play button instead flags loading so the next
 * scene loads.
 */
using UnityEngine;
using System.Collections;

public class MainMenuScript : MonoBehaviour {

	public Texture2D playBtn;
	public Texture2D moreGamesBtn;
	public Texture2D loading;
	public Texture2D dot;
	public Texture2D logo;
	public Texture2D shareBtn;
	public Texture2D MoregamesBtn;
	private bool isLoading;
	public bool wantToExit;
	public Texture2D bg;
	public Texture2D lhc;
	public Texture2D dar;
	public Texture2D dino;
	public Texture2D boar;
	public Texture2D bg1;
	public Texture2D textLabel;
	public Texture2D yesBtn;
	public Texture2D noBtn;
	public Texture2D rateUsBtn;
	public GameObject soundObj;
	
	/// <summary>
	/// Taken from this GameObject in Start, so every ad call here needs that component on the same
	/// object.
	/// </summary>
	AdmobManager AdMob;
	
	


	// Use this for initialization
	void Start () {
		// Resets the time scale so scaled waits, such as waitToQuit's one-second delay, run at
		// normal speed.
		Time.timeScale = 1;
		if (AdMob == null)
		{
			AdMob = gameObject.GetComponent<AdmobManager>();
		}
	
	}
	
	// Update is called once per frame
	void Update () {

		// GetKeyDown is true only on the frame the key goes down, so this block runs once per press.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			AdMob.ShowInterstitialAd();
			wantToExit = true;
			
		}
	
	}

	/// <summary>
	/// Both screens are sized as fractions of Screen. For example, at 1920x1080 the Yes button
	/// lands at x 384, y 378 and is 384 by 162 pixels. The label style draws each texture with no
	/// button frame.
	/// </summary>
	void OnGUI()
	{
	
		if (wantToExit)
		{
			
			GUI.DrawTexture (new Rect (0,0,Screen.width,Screen.height), bg);	
			GUI.DrawTexture (new Rect (Screen.width*0.3f,Screen.height*0.15f,Screen.width*0.4f,Screen.height*0.2f), textLabel);
			
			if (GUI.Button (new Rect (Screen.width*0.2f,Screen.height*0.35f,Screen.width*0.2f,Screen.height*0.15f), yesBtn,  "label"))
			{
				AdMob.ShowInterstitialAd();
				StartCoroutine(waitToQuit());
			}

			// Clearing the flag here lets the later !wantToExit block draw the main menu in this
			// same OnGUI call.
			if (GUI.Button (new Rect (Screen.width*0.6f,Screen.height*0.35f,Screen.width*0.2f,Screen.height*0.15f), noBtn,  "label"))
			{
				AdMob.ShowInterstitialAd();
				wantToExit = false;
			}
			
			if (GUI.Button (new Rect (Screen.width*0.6f,Screen.height*0.55f,Screen.width*0.2f,Screen.height*0.15f), rateUsBtn,  "label"))
			{
				AdMob.ShowInterstitialAd();
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.army.base.commando.hunter.sniper");
			} 
			
			if (GUI.Button (new Rect (Screen.width*0.2f,Screen.height*0.55f,Screen.width*0.2f,Screen.height*0.15f), MoregamesBtn,  "label"))
			{
				AdMob.ShowInterstitialAd();
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			} 
			
			
			// The four game tiles start at 0, 0.25, 0.5 and 0.75 of the width but are each 0.3
			// wide, so neighbours overlap.
			if (GUI.Button (new Rect (Screen.width*0.25f,Screen.height*0.75f,Screen.width*0.3f,Screen.height*0.3f), lhc,  "label"))
			{
				AdMob.ShowInterstitialAd();
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplegames.lion.hunting.sniper.challenge");

			}

			if (GUI.Button (new Rect (Screen.width*0f,Screen.height*0.75f,Screen.width*0.3f,Screen.height*0.3f), dar,  "label"))
			{
				AdMob.ShowInterstitialAd();
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplegames.dungeon.archer.run");

			}
			
			
			if (GUI.Button (new Rect (Screen.width*0.75f,Screen.height*0.75f,Screen.width*0.3f,Screen.height*0.3f), dino,  "label"))
			{
				AdMob.ShowInterstitialAd();
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.dino.beast.counter.attack.shooting3d");

			} 

			
			if (GUI.Button (new Rect (Screen.width*0.5f,Screen.height*0.75f,Screen.width*0.3f,Screen.height*0.25f), boar,  "label"))
			{
				AdMob.ShowInterstitialAd();
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.boar.hunter.sniper");

			}
		}
		
		if (!wantToExit)
		{
		
			GUI.DrawTexture (new Rect (0,0,Screen.width,Screen.height), bg1);	
			
			GUI.DrawTexture (new Rect (Screen.width*0.2f,Screen.height*0.2f,Screen.width*0.6f,Screen.height*0.12f), logo);
			
			if (GUI.Button (new Rect (Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.3f,Screen.height*0.2f), playBtn,  "label"))
			{
				// Only flags loading; the scene change happens below, after the indicator is
				// drawn.
				isLoading = true;
			}
			
			if (GUI.Button (new Rect (Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.3f,Screen.height*0.2f), moreGamesBtn,  "label"))
			{
				AdMob.ShowInterstitialAd();
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			}
			
			if (GUI.Button (new Rect (Screen.width*0.4f,Screen.height*0.8f,Screen.width*0.3f,Screen.height*0.2f), shareBtn,  "label"))
			{
				AdMob.ShowInterstitialAd();
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.army.base.commando.hunter.sniper");
			}
			
			
			if (isLoading)
			{
				GUI.DrawTexture (new Rect (Screen.width*0.6f,Screen.height*0.9f,Screen.width*0.15f,Screen.height*0.05f), loading);
				
				GUI.DrawTexture (new Rect (Screen.width*0.74f,Screen.height*0.93f,Screen.width*0.015f,Screen.height*0.015f), dot);
				GUI.DrawTexture (new Rect (Screen.width*0.76f,Screen.height*0.93f,Screen.width*0.015f,Screen.height*0.015f), dot);
				GUI.DrawTexture (new Rect (Screen.width*0.78f,Screen.height*0.93f,Screen.width*0.015f,Screen.height*0.015f), dot);
				// Runs on every OnGUI call while isLoading stays true, after the loading text and
				// three dots spaced 0.02 of the width apart are drawn.
				Application.LoadLevel("inters");
			}
		}
		
			
	}
	
	 /// <summary>
	 /// Waits one second of scaled time after the Yes click, which has already requested an
	 /// interstitial, then quits; Quit has no effect in the editor.
	 /// </summary>
	 IEnumerator waitToQuit()
    {
        yield return new WaitForSeconds(1.0f);
        Application.Quit();
    }
	
}
