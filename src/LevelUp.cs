/*
 * Every frame, writes "/ " plus leveluppoint into the Text component on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUp : MonoBehaviour {

    Text text;
    public int leveluppoint = 20;

	void Awake () {
        text = GetComponent <Text> ();
	}
	
	void Update () {
        text.text = "/ " + leveluppoint.ToString();
        
    }

}
