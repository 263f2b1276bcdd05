using UnityEngine;

public class EnemyBullet : MonoBehaviour {
	
	/// <summary>
	/// Removes a player bullet on contact. This enemy bullet stays.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag == "Bullet")
			Destroy(collision.gameObject);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
