/*
 * On start, stores 0 for each key level1:2 through level1:20 that is not saved yet. Keys that
 * already exist, including those GameOverManager sets to 1, keep their value.
 */
using UnityEngine;

public class LockLevel : MonoBehaviour {

    private int worldIndex;
    private int levelIndex;
    public static int worlds = 1;
    public static int levels = 20;

    void Start()
    {
        LockLevels();
    }

    private void LockLevels()
    {
        for (int w = 0; w < worlds; w++)
        {
            // l starts at 1, so the first key written is for level 2.
            for (int l = 1; l < levels; l++)
            {
                worldIndex = w + 1;
                levelIndex = l + 1;
                if (!PlayerPrefs.HasKey("level" + worldIndex.ToString() + ":" + levelIndex.ToString()))
                {
                    PlayerPrefs.SetInt("level" + worldIndex.ToString() + ":" + levelIndex.ToString(), 0);
                }
            }
        }
    }
    
}
