/*
 * Shows a level-select screen with four image buttons in a 2x2 grid. Each button shows an
 * interstitial ad and then loads its scene, Level01 to Level04. Escape goes back to Main.
 * Positions are screen fractions. The top row spans 0.25 to 0.60 of the height and the bottom row
 * spans 0.60 to 0.95. The left column covers 0.1 to 0.5 of the width and the right column covers
 * 0.51 to 0.91.
 */
using UnityEngine;

public class LevelSelectionScript : MonoBehaviour {

    public Texture2D bg;
    public Texture2D title;
    public Texture2D env1;
    public Texture2D env2;
    public Texture2D env3;
    public Texture2D env4;
    AdmobManager AdMob;

	void Start () {
        if (AdMob == null)
        {
            AdMob = gameObject.GetComponent<AdmobManager>();
        }
	}

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AdMob.ShowInterstitialAd();
            Application.LoadLevel("Main");
        }
    }

    void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),bg);
        GUI.DrawTexture(new Rect(Screen.width * 0.1f, Screen.height * 0.13f, Screen.width * 0.25f, Screen.height * 0.1f), title);

        // env1 is the bottom-left cell; env2, env3 and env4 follow clockwise through bottom-right,
        // top-right and top-left.
        if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.60f, Screen.width * 0.4f, Screen.height * 0.35f), env1,
        "label"))
        {
            AdMob.ShowInterstitialAd();
            Application.LoadLevel("Level01");
        }

        if (GUI.Button(new Rect(Screen.width * 0.51f, Screen.height * 0.60f, Screen.width * 0.40f, Screen.height * 0.35f), env2,
        "label"))
        {
            AdMob.ShowInterstitialAd();
            Application.LoadLevel("Level02");
        }

        if (GUI.Button(new Rect(Screen.width * 0.51f, Screen.height * 0.25f, Screen.width * 0.4f, Screen.height * 0.35f), env3,
        "label"))
        {
            AdMob.ShowInterstitialAd();
            Application.LoadLevel("Level03");
        }

        if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.25f, Screen.width * 0.4f, Screen.height * 0.35f), env4,
        "label"))
        {
            AdMob.ShowInterstitialAd();
            Application.LoadLevel("Level04");
        }
    }


}
