/*
 * Exit screen drawn with immediate-mode GUI: quit, go back to the Main scene, or open one of three
 * store pages from image buttons. Every button first calls ShowInterstitialAd on the AdmobManager
 * on the same GameObject. Quitting waits one second in a coroutine before Application.Quit.
 */
using UnityEngine;
using System.Collections;

public class ExitMenu : MonoBehaviour {

	public Texture2D quit;
	public Texture2D back;
    public Texture2D RATE;
	public Texture2D GAME1;
	public Texture2D GAME2;
	public Texture2D GAME3;
	public Texture2D HOTGAMES;

	AdmobManager AdMob;

	/// <summary>
	/// An AdmobManager on this GameObject is required, since every button calls it.
	/// </summary>
	void Start () {
        if (AdMob == null) AdMob = this.gameObject.GetComponent<AdmobManager>();
	}

	/// <summary>
	/// Rects are fractions of the screen size, so the layout scales with resolution; a button
	/// returns true only for the event in which it is clicked.
	/// </summary>
	void OnGUI(){
		if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.4f,
		                        Screen.width * 0.5f,  Screen.height * 0.15f), new GUIContent("Q U I T   G A M E", quit))){
            AdMob.ShowInterstitialAd();
            StartCoroutine(waitToQuit());
        }
		
		if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.6f,
		                        Screen.width * 0.5f,  Screen.height * 0.15f), new GUIContent("P L A Y   G A M E", back))){
            AdMob.ShowInterstitialAd();
            Application.LoadLevel("Main");
        }
		
		GUI.DrawTexture(new Rect(Screen.width * 0.75f, Screen.height * 0.1f,
		                         Screen.width * 0.12f, Screen.height * 0.05f), HOTGAMES);
		
		if (GUI.Button(new Rect(Screen.width * 0.75f, Screen.height * 0.2f,
		                        Screen.width * 0.2f, Screen.height * 0.2f), GAME1, "label")){
            AdMob.ShowInterstitialAd();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.brimevex.space.ship.war");
        }
		
		if (GUI.Button(new Rect(Screen.width * 0.75f, Screen.height * 0.41f,
		                        Screen.width * 0.2f, Screen.height * 0.2f), GAME2, "label")){
            AdMob.ShowInterstitialAd();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.brimevex.desert.race.car");
        }
		
		if (GUI.Button(new Rect(Screen.width * 0.75f, Screen.height * 0.62f,
		                        Screen.width * 0.2f, Screen.height * 0.2f), GAME3, "label")){
            AdMob.ShowInterstitialAd();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.brimevex.strike.on.f16.war.aircraft");
        }
	}

	/// <summary>
	/// Waits one second of scaled game time before quitting.
	/// </summary>
	IEnumerator waitToQuit(){
		yield return new WaitForSeconds(1);
		Application.Quit();
	}

}
