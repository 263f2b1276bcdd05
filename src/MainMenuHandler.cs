/*
 * Main menu drawn with immediate-mode GUI. PlayerPrefs passes the starting wave to the Level scene
 * through StartFromWave: 0 for a new game, or the saved CurrentWave for resuming. It also offers a
 * more-games link and three store-page image buttons, each preceded by ShowInterstitialAd on the
 * AdmobManager of this GameObject, and Escape loads the Exit scene.
 */
using UnityEngine;

public class MainMenuHandler : MonoBehaviour {

	public Texture2D play;
	public Texture2D play2;
	public Texture2D more;
	public Texture2D GAME1;
	public Texture2D GAME2;
	public Texture2D GAME3;
	public Texture2D HOTGAMES;

	AdmobManager AdMob;

	void Start () {
        if (AdMob == null) AdMob = this.gameObject.GetComponent<AdmobManager>();
	}

	void OnGUI(){
		if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.4f,
		                        Screen.width * 0.5f,  Screen.height * 0.15f), new GUIContent("LEVEL", play))){
            AdMob.ShowInterstitialAd();
            // Resets the start wave so a new game begins at wave 0 even if progress is saved.
            PlayerPrefs.SetInt("StartFromWave", 0);
			Application.LoadLevel("Level");
		}

		// The resume button appears only with saved progress; e.g. CurrentWave 2 shows "LEVEL3"
		// and starts from wave 2.
		if (PlayerPrefs.GetInt("CurrentWave", 0) > 0){
			if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.6f,
			                        Screen.width * 0.5f,  Screen.height * 0.15f), new GUIContent("LEVEL" + (PlayerPrefs.GetInt("CurrentWave", 0) + 1), play2))){
                AdMob.ShowInterstitialAd();
                PlayerPrefs.SetInt("StartFromWave", PlayerPrefs.GetInt("CurrentWave", 0));
				Application.LoadLevel("Level");
			}
		}
		
		if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.8f,
		                        Screen.width * 0.5f,  Screen.height * 0.15f), new GUIContent("M O R E   G A M E", more))){
            AdMob.ShowInterstitialAd();
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Brimevex+Studios");
		}
		
		GUI.DrawTexture(new Rect(Screen.width * 0.75f, Screen.height * 0.3f,
		                         Screen.width * 0.12f, Screen.height * 0.065f), HOTGAMES);
		
		if (GUI.Button(new Rect(Screen.width * 0.75f, Screen.height * 0.4f,
		                        Screen.width * 0.2f, Screen.height * 0.2f), GAME1, "label")){
            AdMob.ShowInterstitialAd();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.brimevex.strike.on.f16.war.aircraft");
        }
		
		if (GUI.Button(new Rect(Screen.width * 0.75f, Screen.height * 0.6f,
		                        Screen.width * 0.2f, Screen.height * 0.2f), GAME2, "label")){
            AdMob.ShowInterstitialAd();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.brimevex.space.ship.war");
        }
		
		if (GUI.Button(new Rect(Screen.width * 0.75f, Screen.height * 0.8f,
		                        Screen.width * 0.2f, Screen.height * 0.2f), GAME3, "label")){
            AdMob.ShowInterstitialAd();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.brimevex.desert.race.car");
        }
	}

	/// <summary>
	/// Escape is also what Unity reports for the Android back key.
	/// </summary>
	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("Exit");
		}
	}

	
}
