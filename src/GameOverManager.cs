/*
 * Watches the player's health, the Escape key and the score. Once health is zero or below for
 * restartDelay seconds, it loads GameOver. Escape shows an interstitial ad and loads World1. Once
 * ScoreManager.score reaches Levelup, UnlockLevels runs every frame. It writes the next level's
 * key as 1, in the same key format LockLevel seeds with 0. After gameovertimer runs down, it loads
 * complete.
 */
using UnityEngine;

public class GameOverManager : MonoBehaviour
{
    public PlayerHealth playerHealth;       // Reference to the player's heatlh.

    AdmobManager AdMob;
 

    public int Levelup;
    protected string currentLevel;
    protected int worldIndex;
    protected int levelIndex;

    float restartTimer;                     // Timer to count up to restarting the level
    public float restartDelay = 1f;         // Time to wait before restarting the level
    private float gameovertimer = 1f;

    void Start()
    {
        if (AdMob == null)
        {
            // The ad component is taken from this same GameObject.
            AdMob = gameObject.GetComponent<AdmobManager>();
        }
        currentLevel = Application.loadedLevelName;               
    }

    void Update()
    {
        if (playerHealth.currentHealth <= 0)
        {
            restartTimer += Time.deltaTime;

            if (restartTimer >= restartDelay)
            {
                Application.LoadLevel("GameOver");
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AdMob.ShowInterstitialAd();
           Application.LoadLevel("World1");
        }

        if (ScoreManager.score >= Levelup)
        {
            UnlockLevels();
        }
    }



    protected void UnlockLevels()
    {
        for (int w =0; w< LockLevel.worlds; w++)
        {
            for (int l =1; l< LockLevel.levels;l++)
            {
                // The scene name is matched as "Level<world>.<level>". For the scene Level1.3, the
                // key level1:4 is set to 1.
                if (currentLevel == "Level"+(w + 1).ToString()+"."+ l.ToString())
                {
                    worldIndex = w + 1;
                    levelIndex = l + 1;
                    PlayerPrefs.SetInt("level"+worldIndex.ToString()+":"+levelIndex.ToString(), 1);
                }
            }
        }
        // The countdown carries over across frames because this method runs each frame while the
        // score stays at or above Levelup. With the default of 1, the load happens about one
        // second later.
        gameovertimer -= Time.deltaTime;
        if (gameovertimer <= 0)
        {
            AdMob.ShowInterstitialAd();
            Application.LoadLevel("complete");
        }


    }

}
