/*
 * Counts timer down by frame time and shows it on this object's Text. At zero it clamps, and after
 * one more second it loads GameOver, about 21 seconds with the default.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

	Text text;
	public float timer=20;

	float gameovertimer=1f;	
	// Use this for initialization
	void Awake () {

		text= GetComponent <Text> ();

	
	}
	void Start () {
	


		
	}
	
	// Update is called once per frame
	void Update () {

		timer -=Time.deltaTime;

		text.text = "Time: " + timer.ToString();

		if(timer<=0)
		{
			timer=0;
			gameover();
		}

	}

	void gameover()
	{
		gameovertimer -=Time.deltaTime;
		if(gameovertimer<=0)
		{
			Application.LoadLevel("GameOver");

		}
	}


}
