/*
 * Shows the shared static score on this object's Text, reset on load.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScoreManager : MonoBehaviour {

   public	static int score; 

   Text text;

	void Awake ()
	{
		text = GetComponent<Text>(); 
		score=0;

	}
	
	void Update ()
	{
	
		text.text = "Score: " + score;

	}
}
