/*
 * Drives one enemy craft. Start scales its top speed and hit points by the player's wave. Update
 * picks a steering goal from a four-value state and fires when a raycast along its heading hits
 * the Player, and FixedUpdate turns and moves it toward that goal. Hits from bullets or other
 * enemies cost hit points and award score; at zero HP the enemy stops steering, spawns explosions
 * for two seconds, then pays a bonus and removes itself. shootTimer is shared: it paces shots
 * while alive and explosion bursts while dying.
 */
using UnityEngine;

public class EnemyHandler : MonoBehaviour {
	
	public GameObject explosion;
	public GameObject seriousExplosion;
	public GameObject enemyBullet;
	public GameObject enemyBullet2;
	public Transform spawnPoint;
	
	private Player player;
	private bool isDead = false;
	private float shootTimer = 0.4f;
	private float destroyTimer = 0;
	public int HP = 5;
	private Vector3 direction = Vector3.right;
	private Vector3 targetDirection = Vector3.right;
	public float maxSpeed = 15;
	private float speed = 9;
	/// <summary>
	/// 1 flees the player, 2 heads for a point ahead of the player, 3 flees on x only, 4 closes in
	/// on x only.
	/// </summary>
	int state = 1;
	public int type = 1;
	float decitionTime = 5;
	public float accuracy = 1;

	public void SetState(int st){
		state = st;
	}

	public void SetDecitionTime(float time){
		decitionTime = time;
	}
	
	public bool IsDead{
		get{ return isDead;}
		set{ isDead = value;}
	}

	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag == "Enemy"){
			Instantiate(explosion, collision.gameObject.transform.position, Quaternion.identity);
			HP-=2;
		}
		
		if (collision.gameObject.tag == "Bullet"){
			Destroy(collision.gameObject);
			Instantiate(explosion, collision.gameObject.transform.position, Quaternion.identity);
			HP --;
			
			// isDead is read before HP is checked below, so the hit that brings HP to zero still
			// scores 50.
			if (!isDead)
				player.AddScore(50);

			if (type == 2)
				player.AlertAllEnemies();

			// A ship in state 3 or 4 that is hit switches to state 1 or 2 with even odds.
			if (state >= 3)
			{
				int p = Random.Range(0,100);
				if (p < 50) state = 1;	else state = 2;
			}
		}
		
		if (HP <= 0)
			isDead = true;

	}

	// Use this for initialization
	void Start () {
		GameObject p = GameObject.Find("Player");
		player = p.GetComponent<Player>();
		
		if (type == 1){
			// Float range, e.g. maxSpeed 15 at wave 3 gives a value from 15 to 21; type 2 keeps
			// its inspector values.
			maxSpeed = Random.Range(maxSpeed, maxSpeed + player.GetWave() * 2);
			// The int range excludes its upper bound: HP 5 at wave 3 gives 5, 6 or 7.
			HP = Random.Range(5, HP + player.GetWave());
		}
		
		if (type >= 3){
			maxSpeed = Random.Range(maxSpeed, maxSpeed + player.GetWave() * 2);
			HP = Random.Range(5, HP + player.GetWave());		
		}
	}
	
	// Update is called once per frame
	void Update () {
		shootTimer -= Time.deltaTime;
		
		if (IsDead){
			destroyTimer += Time.deltaTime;
			
			// While dying, shootTimer is reused to spawn an explosion every 0.1 s.
			if (shootTimer <= 0){
				Instantiate(explosion, transform.position, Quaternion.identity);
				shootTimer = 0.1f;
			}
			
			if (destroyTimer > 2){
				player.AddScore(500);
				Destroy(gameObject);
				GameObject clone = Instantiate(seriousExplosion, transform.position, Quaternion.identity) as GameObject;
				clone.GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-1f,1f),Random.Range(-1f,1f),Random.Range(0f,1f) * 5), ForceMode.Impulse);
				clone = Instantiate(seriousExplosion, transform.position, Quaternion.identity) as GameObject;
				clone.GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-1f,1f),Random.Range(-1f,1f),Random.Range(-1f,1f) * 5), ForceMode.Impulse);
				clone = Instantiate(seriousExplosion, transform.position, Quaternion.identity) as GameObject;
				clone.GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-1f,1f),Random.Range(-1f,1f),Random.Range(-1f,1f) * 5), ForceMode.Impulse);
				clone = Instantiate(seriousExplosion, transform.position, Quaternion.identity) as GameObject;
				clone.GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-1f,1f),Random.Range(-1f,1f),Random.Range(-1f,1f) * 5), ForceMode.Impulse);
				clone = Instantiate(seriousExplosion, transform.position, Quaternion.identity) as GameObject;
				clone.GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-1f,1f),Random.Range(-1f,1f),Random.Range(-1f,1f) * 5), ForceMode.Impulse);
				
			}
			
			return;
		}
		
		decitionTime -= Time.deltaTime;
		
		// When the countdown expires, a new delay of 1 to 30 s and a new state from 1 to 4 are
		// drawn.
		if (decitionTime <= 0){
			decitionTime = Random.Range(1, 30f);
			state = Random.Range(1,5);
		}

		Vector3 decition = Vector3.zero;

		switch (state){
		case 1:
			decition = transform.position - player.transform.position;
			
			// A fleeing ship at or below y 15 switches to fleeing on x only, and type 2 never
			// stays in state 1 or 2 past one frame.
			if (transform.position.y <= 15)
				state = 3;

			if (type == 2)
				state = 3;
			break;
		case 2:
			// Aims 50 × accuracy units ahead of the player along the player's direction.
			decition = (player.transform.position + (player.GetDirection() * 50 * accuracy))- transform.position ;
			
			if (type == 2)
				state = 4;
			break;
		case 3:
			decition = transform.position - player.transform.position;
			decition.y = 0;
			break;
		case 4:
			decition = player.transform.position - transform.position;
			decition.y = 0;
			break;

		}

		// Past ±600 on x the ship is forced to turn back toward the player.
		if (transform.position.x >= 600)
		{
			state = 4;
		}
		
		if (transform.position.x <= -600)
		{
			state = 4;
		}


		// Zeroing z keeps steering in the XY plane before normalizing to a unit heading.
		decition.z = 0;
		decition.Normalize();
		targetDirection = decition;

		if (shootTimer <= 0){
			shootTimer = 0.15f;

			if (type == 1 || type >= 3){
				// The ray follows the current heading, not the target one, so it fires only once
				// the ship is already turned toward the player.
				Ray ray = new Ray(transform.position, direction);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit) && hit.collider.gameObject.tag == "Player"){
					GameObject clone = Instantiate(enemyBullet, spawnPoint.position, Quaternion.identity) as GameObject;
					clone.GetComponent<Rigidbody>().AddForce(direction * 100, ForceMode.Impulse);
					clone.transform.rotation = Quaternion.LookRotation(direction);
				}
			}
			else if (type == 2){
				// Type 2 fires forward within 80 units, and within 40 also fires straight at the
				// player from 5 units above the spawn point, ignoring its own collider.
				Vector3 playerDir = player.transform.position - transform.position;

				if (playerDir.magnitude <= 80){
					Ray ray = new Ray(transform.position, direction);
					RaycastHit hit;
					if (Physics.Raycast(ray, out hit) && hit.collider.gameObject.tag == "Player"){
						GameObject clone = Instantiate(enemyBullet, spawnPoint.position, Quaternion.identity) as GameObject;
						clone.GetComponent<Rigidbody>().AddForce(direction * 100, ForceMode.Impulse);
						clone.transform.rotation = Quaternion.LookRotation(direction);
					}
				}
				
				playerDir = player.transform.position - transform.position;

				if (playerDir.magnitude <= 40){
					playerDir.Normalize();
					GameObject clone = Instantiate(enemyBullet, spawnPoint.position + (Vector3.up * 5), Quaternion.identity) as GameObject;
					clone.GetComponent<Rigidbody>().AddForce(playerDir * 100, ForceMode.Impulse);
					clone.transform.rotation = Quaternion.LookRotation(playerDir);
					Physics.IgnoreCollision(clone.GetComponent<Collider>(), GetComponent<Collider>());

				}

				if(playerDir.magnitude <= 20){
					shootTimer = 0.15f;
				}
			}
		}
		
	}
	
	void FixedUpdate(){
		
		// Speed grows by the heading's length each physics step, about 1 per step, held between 4
		// and maxSpeed.
		speed += direction.magnitude;
		
		if (speed <= 4){
			speed = 4;
		}
		
		if (speed >= maxSpeed){
			speed = maxSpeed;
		}
		
		// The lerp turns the heading a little each step; partway through a turn its length can
		// drop below 1, which slows acceleration.
		direction = Vector3.Lerp(direction, targetDirection, Time.deltaTime);
		

		transform.position += direction * Time.deltaTime * speed;
	
		transform.rotation = Quaternion.LookRotation(direction);

		// Movement is flattened onto z = 0.
		if (transform.position.z != 0)
			transform.position = new Vector3(transform.position.x, transform.position.y, 0);
	}
}
