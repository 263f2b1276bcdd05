using UnityEngine;

public class Shooter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void Quitlevel () {
		Application.LoadLevel ("Main");
	}
}
