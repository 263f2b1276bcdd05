/*
 * Draws a full-screen game-over menu with IMGUI. All rectangles are fractions of Screen.width and
 * Screen.height, so the layout scales with resolution; on 1920x1080 the game-over image sits at
 * 672,432 and measures 576x162. Replay sets isLoading. On that same OnGUI pass, the loading text
 * and three dots are drawn, an ad is shown and World1 is loaded. The main-menu button and the
 * Escape key show an ad and load Main.
 */
using UnityEngine;

public class GameOverMenu : MonoBehaviour {
    public Texture2D replay;
    public Texture2D mainmenu;

    public Texture2D loading;
    public Texture2D dot;
    public Texture2D gameover;
    bool isLoading = false;
    public bool wantToExit;
    AdmobManager AdMob;
    public Texture2D bg1;


    void Start()
    {
        if (AdMob == null)
        {
            // The ad component is taken from this GameObject.
            AdMob = gameObject.GetComponent<AdmobManager>();
        }
    }

    void Update()
    {

        // GetKeyDown is true only on the frame the key goes down, so the ad and load run once per
        // press.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AdMob.ShowInterstitialAd();
            Application.LoadLevel("Main");
        }
    }

   


    void OnGUI()
    {
        //Draw Background
        if (!wantToExit)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg1);

            GUI.DrawTexture(new Rect(Screen.width * 0.35f, Screen.height * 0.4f, Screen.width * 0.3f, Screen.height * 0.15f), gameover);

          


            // The "label" style draws only the button's texture, with no button frame, while it
            // still reports clicks.
            if (GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.65f, Screen.width * 0.2f, Screen.height * 0.15f), replay,
            "label"))
            {
                isLoading = true;
            }
            if (GUI.Button(new Rect(Screen.width * 0.65f, Screen.height * 0.65f, Screen.width * 0.2f, Screen.height * 0.15f), mainmenu,
            "label"))
            {
                AdMob.ShowInterstitialAd();
                Application.LoadLevel("Main");
            }            
           
        }

        // Once set, isLoading stays true, so this block runs on every OnGUI call until the new
        // scene has loaded.
        if(isLoading)
        {

            GUI.DrawTexture(new Rect(Screen.width * 0.6f, Screen.height * 0.9f, Screen.width * 0.15f, Screen.height * 0.05f), loading);
            GUI.DrawTexture(new Rect(Screen.width * 0.74f, Screen.height * 0.93f, Screen.width * 0.015f, Screen.height * 0.015f), dot);
            GUI.DrawTexture(new Rect(Screen.width * 0.76f, Screen.height * 0.93f, Screen.width * 0.015f, Screen.height * 0.015f), dot);
            GUI.DrawTexture(new Rect(Screen.width * 0.78f, Screen.height * 0.93f, Screen.width * 0.015f, Screen.height * 0.015f), dot);
            AdMob.ShowInterstitialAd();
            Application.LoadLevel("World1");
        }
      
    }

}
