using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// این کلاس جهت مدیریت امتیاز و مراحل کاربر و در کل تمامی چالش های بازی می باشد
/// وظایف: قرار دادن چالش در یک نقطه مشخص و با رعایت اصول و خصوصیات برای هر چالش
/// ذخیره مرحله و امتیاز کاربر
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameObject Spawner;
    public GameObject Player;
    public GameObject Enemy;


    #region Score field
    public Int32 currentScore;//current score
    public Int32 highScore; //High Score
    #endregion


    #region Score field


    /// <summary>
    /// Static so hunting scripts can update it without a reference; Start sets it back to 0 on
    /// every scene load.
    /// </summary>
    public static Int32 HuntedCount = 0; //number of the animal wich got hunted
    public static Int32 TargetHuntingCount = 0;//the exact number that user should hunt the animal that present on the screen

    public Text LevelTime;//time of the level whihc will be start from 120 for user
    public Text Debug; //debug property whihc get the level name and number
    public Text LevelText; //shows the level that user is
    public Text TargetcountText; //update the number of hunting 

    #endregion

    float time; //current level time

    #region LevelProperty

    LevelProperty currentLevelProperty; //the current level property
    bool levelComplate = false;
    //detecting which things we need for each level
    static List<LevelProperty> levelProperties = new List<LevelProperty>()
    {
        new LevelProperty()
        {
            // Start picks an entry by saved level minus one, so entry order must match
            // LevelNumber; every level from 10 up reuses the last entry.
            LevelNumber=1,
            LevelTime=120,
            TargetHuntingCount=1,
            EnemyPosition=new Vector3(){x=100,y=20,z=-20},
            PlayerPosition=new Vector3(){x=100,y=20,z=20},
            SpawnerPosition=new Vector3(){x=100,y=20,z=-20}
        },
         new LevelProperty()
        {
            LevelNumber=2,
            LevelTime=120,
            TargetHuntingCount=2,
            EnemyPosition=new Vector3(){x=100,y=20,z=-20},
            PlayerPosition=new Vector3(){x=100,y=20,z=20},
            SpawnerPosition=new Vector3(){x=100,y=20,z=-20}
        },
          new LevelProperty()
        {
            LevelNumber=3,
            LevelTime=120,
            TargetHuntingCount=3,
            EnemyPosition=new Vector3(){x=100,y=20,z=-20},
            PlayerPosition=new Vector3(){x=100,y=20,z=20},
            SpawnerPosition=new Vector3(){x=100,y=20,z=-20}
        },
           new LevelProperty()
        {
            LevelNumber=4,
            LevelTime=120,
            TargetHuntingCount=4,
            EnemyPosition=new Vector3(){x=100,y=20,z=-20},
            PlayerPosition=new Vector3(){x=100,y=20,z=20},
            SpawnerPosition=new Vector3(){x=100,y=20,z=-20}
        },
        new LevelProperty()
        {
            LevelNumber=5,
            LevelTime=120,
            TargetHuntingCount=5,
            EnemyPosition=new Vector3(){x=100,y=20,z=-25},
            PlayerPosition=new Vector3(){x=100,y=20,z=20},
            SpawnerPosition=new Vector3(){x=100,y=20,z=-25}
        },
         new LevelProperty()
        {
            LevelNumber=6,
            LevelTime=110,
            TargetHuntingCount=5,
            EnemyPosition=new Vector3(){x=100,y=20,z=-30},
            PlayerPosition=new Vector3(){x=100,y=20,z=20},
            SpawnerPosition=new Vector3(){x=100,y=20,z=-30}
        },
          new LevelProperty()
        {
            LevelNumber=7,
            LevelTime=105,
            TargetHuntingCount=5,
            EnemyPosition=new Vector3(){x=100,y=20,z=-35},
            PlayerPosition=new Vector3(){x=100,y=20,z=20},
            SpawnerPosition=new Vector3(){x=100,y=20,z=-35}
        },
           new LevelProperty()
        {
            LevelNumber=8,
            LevelTime=100,
            TargetHuntingCount=5,
            EnemyPosition=new Vector3(){x=100,y=20,z=-40},
            PlayerPosition=new Vector3(){x=100,y=20,z=20},
            SpawnerPosition=new Vector3(){x=100,y=20,z=-40}
        },
        new LevelProperty()
        {
            LevelNumber=9,
            LevelTime=90,
            TargetHuntingCount=5,
            EnemyPosition=new Vector3(){x=100,y=20,z=-45},
            PlayerPosition=new Vector3(){x=100,y=20,z=20},
            SpawnerPosition=new Vector3(){x=100,y=20,z=-45}
        } ,new LevelProperty()
        {
            LevelNumber=10,
            LevelTime=90,
            TargetHuntingCount=6,
            EnemyPosition=new Vector3(){x=100,y=20,z=-50},
            PlayerPosition=new Vector3(){x=100,y=20,z=20},
            SpawnerPosition=new Vector3(){x=100,y=20,z=-50}
        }
    };
    #endregion
 
    // the level get finished
    public void CompleteLevel()
    {
        // Saves the next level to play, e.g. a saved 3 becomes 4, so the next Start uses
        // levelProperties[3].
        Int32 complatelvl = GetCurrentLevelFromPrefs();
        complatelvl++;
        PlayerPrefs.SetInt("rbtlvlcomplate", complatelvl);
        // The level's score is added to the stored one: a stored 50 and a score of 30 save 80.
        highScore = currentScore + PlayerPrefs.GetInt("High Score", highScore);
        PlayerPrefs.SetInt("High Score", highScore);
        // Scenes are loaded by name, so that name must be in the build settings.
        Application.LoadLevel("WinLevel");
    }

    //failed one level
    public void FailedLevel()
    {
        Application.LoadLevel("GameOver");
    }

    /// <summary>
    /// investigating if the level is new then get the level properties form list and put it in the current property
    /// else get the current level property from list properties and start the game
    /// </summary>
    void Start()
    {
        var level = GetCurrentLevelFromPrefs();
        if (level >= 10)
        {
            currentLevelProperty = levelProperties[9];
        }
        else
        {
            // The saved level is at least 1 here, so levels 1 to 9 map to entries 0 to 8.
            currentLevelProperty = levelProperties[level - 1];
        }
        // Inside this class Debug is the Text field, which hides UnityEngine.Debug.
        Debug.text = level.ToString();
        LevelText.text = "LEVEL " + level.ToString(); //show the leve
        if (currentLevelProperty != null)
        {
            PrepareLevel(currentLevelProperty);
        }
        ///////////////////////////////investigating the game level and get the timer , and other things for each level
        time = currentLevelProperty.LevelTime;
        // Copied into the static field so code holding no reference to this manager can compare
        // against the target.
        TargetHuntingCount = currentLevelProperty.TargetHuntingCount;
        HuntedCount = 0;
        TargetcountText.text = string.Format("target ({0}/{1})", HuntedCount, TargetHuntingCount);
    }

    /// <summary>
    /// put the level position on the screen
    /// </summary>
    /// <param name="levelProp"></param>
    private void PrepareLevel(LevelProperty levelProp)
    {
        //put the current position for all players , animal and models on the screen
        this.Spawner.transform.position = levelProp.SpawnerPosition;
        this.Player.transform.position = levelProp.PlayerPosition;
        this.Enemy.transform.position = levelProp.EnemyPosition;
    }

    //get the user level and high score from preferences
    public int GetCurrentLevelFromPrefs()
    {
        // The key holds the next level to play; it defaults to 1 when unset, and a stored 0 is
        // also treated as 1.
        var complatelvl = PlayerPrefs.GetInt("rbtlvlcomplate", 1);
        // Side effect: highScore is replaced by the stored value and keeps its current value only
        // when the key is missing.
        highScore = PlayerPrefs.GetInt("High Score", highScore);
        if (complatelvl == 0)
        {
            complatelvl++;
        }
        return complatelvl;
    }

    /// <summary>
    /// display the number of time , and investiating the level complete condition
    /// </summary>
    void FixedUpdate()
    {
        // The flag is set before any scene load, so the end of a level is handled only once.
        if (!levelComplate)
        {
            //length of time from last Update call
            time -= Time.deltaTime;
            //display the time
            LevelTime.text = "Remained " + Mathf.Round(time);
            Debug.text = HuntedCount.ToString(); //show the hunting count
            //show the aniaml count that must be hunted
            TargetcountText.text = string.Format("target ({0}/{1})", HuntedCount, TargetHuntingCount);

            if (currentLevelProperty != null)
            {
                //failed one stage if the time finised
                if (time <= 0)
                {
                    levelComplate = true;
                    FailedLevel();
                }
                else
                {
                    //success the level and go to the report
                    if (currentLevelProperty.TargetHuntingCount <= HuntedCount)
                    {
                        levelComplate = true;
                        CompleteLevel();
                    }
                    
                }
            }
        }
    }
}

/// <summary>
/// Start data for one level; LevelTime is in seconds and counts down in FixedUpdate.
/// </summary>
public class LevelProperty
{
    public Vector3 SpawnerPosition;
    public Vector3 PlayerPosition;
    public Vector3 EnemyPosition;
    public int LevelNumber; //the number of stage
    public int LevelTime;
    public string Mission;
    public int TargetHuntingCount; //the number of ahunting that should be kill;
}
