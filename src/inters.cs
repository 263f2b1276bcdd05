/*
 * Draws a full-screen background with two image buttons: one opens an external store page, and the
 * other loads the World1 scene.
 */
using UnityEngine;

public class inters : MonoBehaviour {
	public Texture2D exit;
	public Texture2D download;
	public bool ToExit;
	public Texture2D bg1;
	
	void OnGUI ()
	{
		// While ToExit is true, nothing is drawn and neither button exists.
		if (!ToExit)
		{
			GUI.DrawTexture (new Rect (0,0,Screen.width,Screen.height), bg1);	
			
			
			
			if (GUI.Button (new Rect (Screen.width*0.79f,Screen.height*0.85f,Screen.width*0.3f,Screen.height*0.15f), download,  "label"))
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.wolf.attack.farm.sniper");
			}
			
			
			// Starts at 88% of the width and is 20% wide, so part of it lies off screen.
			if (GUI.Button (new Rect (Screen.width*0.88f,Screen.height*0f,Screen.width*0.2f,Screen.height*0.2f), exit,  "label"))
			{
				Application.LoadLevel("World1");
			}
		}
		
	} 


}
