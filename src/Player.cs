/*
 * Runs the player's ship on a flat x/y plane and the wave loop around it. Start restores the saved
 * wave and score, spawns the first wave and scatters 50 rocks. Each frame Update steers
 * targetDirection from input, fires, counts "Enemy"-tagged objects, ends a wave once none remain
 * and starts the next after five seconds, or switches to the game-over screen. FixedUpdate eases
 * the real direction toward targetDirection and moves the ship. SpawnNextWave saves progress,
 * spawns the enemies and asks AdMob for an interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;

public enum TouchPosition
{
	Top,
	Middle,
	Bottom,
	TopLeft,
	TopRight,
	MiddleLeft,
	MiddleRight,
	BottomLeft,
	BottomRight,
};

struct casthit
{
	public int index;
	public float distance;
	public string name;
}

public class Player : MonoBehaviour {
	/// <summary>
	/// Fetched from this same GameObject in Start before the first SpawnNextWave, which calls it at
	/// the end of every wave spawn.
	/// </summary>
	AdmobManager AdMob;
	/// <summary>
	/// Counts waves spawned so far. SpawnNextWave raises it before spawning, so the first wave is
	/// 1.
	/// </summary>
	int wave = 0;
	/// <summary>
	/// Refreshed near the end of every Update. UpdateClosestTarget reads the previous frame's count
	/// to show or hide the arrow.
	/// </summary>
	int enemiesLeft = 0;

	public GameObject bullet;
	public GameObject explosion;
	public GameObject waveCompletePlaque;
	public GameObject gameOverScreen;
	public GUIText highscoreLabel;
	public GUIText enemiesLeftLabel;
	public GUIText hullDamageLabel;
	public GUIText waveLabel;
	public GUIText scoreLabel;
	public GUIText speedLabel;
	public GUIText altitudeLabel;
	public GameObject enemyFighter;
	public GameObject enemyFighter2;
	public GameObject enemyFighter3;
	public GameObject lookDirectionArrow;
	public GameObject rock;

	public Transform spawnPoint;

	/// <summary>
	/// direction is the travel vector and eases slowly toward targetDirection, which input sets.
	/// rotDirection follows targetDirection faster and sets both the ship's facing and the bullet
	/// direction.
	/// </summary>
	Vector3 direction = Vector3.right;
	Vector3 targetDirection = Vector3.right;
	Vector3 rotDirection = Vector3.right;
	public float maxSpeed = 40;
	float speed = 15;

	bool isWaveComplete = false;
	bool isGameOver = false;
	int score = 0;
	/// <summary>
	/// Counts down from 100 and is reset to 100 at each new wave. At zero or below, Update ends the
	/// game.
	/// </summary>
	int hullDamage = 100;

	public Texture vImg;

	Quaternion closestTarget = Quaternion.identity;
	/// <summary>
	/// Fire cooldown shared by every shot input. During game over it also paces the explosions at
	/// the ship.
	/// </summary>
	float shootTimer = 0.4f;
	float waveTimer = 5f;
	float updateClosestTargetTimer = 0.3f;

	public Vector3 GetDirection() { return direction; }
	public void AddScore(int s) { score += s; }
	public int GetWave() { return wave; }

	void OnCollisionEnter(Collision collision)
	{
		// An enemy bullet costs 1 point of hull and an enemy ship costs 4. An enemy ship also
		// costs 100 score, with the score kept from going below zero.
		if (collision.gameObject.tag == "EnemyBullet")
		{
			Destroy(collision.gameObject);
			Instantiate(explosion, collision.gameObject.transform.position, Quaternion.identity);
			hullDamage -= 1;
		}
		else if (collision.gameObject.tag == "Enemy")
		{
			Instantiate(explosion, collision.gameObject.transform.position, Quaternion.identity);
			hullDamage -= 4;
			score -= 100; 
			if(score <= 0) score = 0;
		}
		else
		{
			// Any other contact flips the travel direction and shrinks it to 1%. FixedUpdate then
			// has to ease it back toward targetDirection.
			direction = direction * -0.01f;
		}
	}

	void Start()
	{
		if (AdMob == null)
		{
			AdMob = gameObject.GetComponent<AdmobManager>();
		}

		// A positive StartFromWave resumes from that wave with the score saved under
		// ContinueGameScore. Otherwise the run starts at wave 0 with score 0.
		wave = PlayerPrefs.GetInt("StartFromWave", 0);
		if (wave > 0) score = PlayerPrefs.GetInt("ContinueGameScore", 0);

		SpawnNextWave();

		// Rocks sit at z = -1 with x and y drawn from about -150 to 150, each axis scaled 1–5, and
		// random rotation.
		for (int i = 0; i < 50; ++i)
		{
			GameObject go = GameObject.Instantiate(rock, new Vector3(Random.Range(-150, 150), Random.Range(-150f, 150f), -1), Quaternion.identity) as GameObject;
			go.transform.localScale = new Vector3(Random.Range(1f, 5f), Random.Range(1f, 5f), Random.Range(1f, 5f));
			go.transform.rotation = Quaternion.Euler(Random.Range(-180f, 180f), Random.Range(-180f, 180f), Random.Range(-180f, 180f));
		}
	}

	void OnGUI() {
		if(isGameOver)
		{
			GUI.DrawTexture(new Rect(0,0,Camera.main.pixelWidth, Camera.main.pixelHeight), vImg, ScaleMode.StretchToFill);
			if(GUI.Button(new Rect(Camera.main.pixelWidth/2 - 256, Camera.main.pixelHeight/2 - 64, 512, 64), "R E S T A R T")) {          
				Application.LoadLevel("Main");
			}
		}
	}

	void SpawnNextWave()
	{
		hullDamage = 100;

		// The wave is saved before it is incremented, so it is the number of waves reached so far.
		// The second test passes exactly when the first did, because the first has just written
		// the same value.
		if (PlayerPrefs.GetInt("CurrentWave", 0) <= wave) PlayerPrefs.SetInt("CurrentWave", wave);
		if (PlayerPrefs.GetInt("CurrentWave", 0) <= wave) PlayerPrefs.SetInt("ContinueGameScore", score);

		++wave;

		// Spawns 3 + wave enemies, so wave 1 has 4 and wave 5 has 8. For waves 1–3, n is forced to
		// 100, so only enemyFighter appears. Below wave 7, any n under 20 becomes 45, so a roll of
		// 10 on wave 5 gives enemyFighter2. From wave 7 on, rolls of 0–15 give enemyFighter3,
		// 16–49 give enemyFighter2 and 50–99 give enemyFighter.
		for (int i = 0; i < 3 + wave; ++i)
		{
			int n = Random.Range(0, 100);

			if (wave <= 3)
				n = 100;

			if (wave < 7 && n < 20)
				n = 45;
			
			if (n >= 50)
				Instantiate(enemyFighter, new Vector3(Random.Range(-300, 300), Random.Range(-60f, 60f), 0), Quaternion.identity);
			else if (n < 50 && n > 15)
				Instantiate(enemyFighter2, new Vector3(Random.Range(-300, 300), Random.Range(-60f, 60f), 0), Quaternion.identity);
			else
				Instantiate(enemyFighter3, new Vector3(Random.Range(-300, 300), Random.Range(-60f, 60f), 0), Quaternion.identity);
		}

		AdMob.ShowInterstitialAd();
	}

	void UpdateClosestTarget()
	{
        // Only living enemies nearer than 1000 units count. If none qualify, closestTarget keeps
        // its last rotation.
        float currentDist = 1000f;

		if (enemiesLeft > 0)
		{
			lookDirectionArrow.SetActive(true);
		}
		else
			lookDirectionArrow.SetActive(false);

		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			EnemyHandler handler = go.GetComponent<EnemyHandler>();

			if (handler != null && !handler.IsDead)
			{
				Vector3 v = go.transform.position - transform.position;

				if (currentDist > v.magnitude)
				{
					currentDist = v.magnitude;
					closestTarget = Quaternion.LookRotation(v);
				}
			}
		}
	}

	void Update()
	{
		shootTimer -= Time.deltaTime;
		updateClosestTargetTimer -= Time.deltaTime;

		// The first scan runs after 0.3 s, then one runs every 0.1 s.
		if (updateClosestTargetTimer <= 0)
		{
			updateClosestTargetTimer = 0.1f;
			UpdateClosestTarget();
		}

		lookDirectionArrow.transform.rotation = closestTarget;
		// The "0 km" format rounds and appends the letters. For example, speed 20 with a
		// unit-length direction shows "20 km".
		speedLabel.text = (speed * direction.magnitude).ToString("0 km");
		altitudeLabel.text = transform.position.x.ToString("0") + " / " + transform.position.y.ToString("0");
		scoreLabel.text = score.ToString();

		if (hullDamage <= 0)
		{
			isGameOver = true;
		}

		if (isGameOver)
		{
			highscoreLabel.text ="H I G H S C O R E: " + score;
			gameOverScreen.SetActive(true);
			if (score > PlayerPrefs.GetInt("Highscore", 0))
			{
				PlayerPrefs.SetInt("Highscore", score);
			}

			// Each frame past game over spawns an explosion at the ship every 0.1 s and rewrites
			// the high score if it is higher.
			if (shootTimer <= 0)
			{
				Instantiate(explosion, transform.position, Quaternion.identity);
				shootTimer = 0.1f;
			}
		}

		enemiesLeft = GameObject.FindGameObjectsWithTag("Enemy").Length;
		enemiesLeftLabel.text = enemiesLeft + "   E N E M I E S   L E F T";

		if (enemiesLeft == 1)
		{
			enemiesLeftLabel.text = enemiesLeft + "   E N E M Y   L E F T";
		}

		if (enemiesLeft == 0)
		{
			enemiesLeftLabel.text = "G R E A T !";
		}

		// waveTimer only drains while no enemies remain. Five seconds later the next wave spawns
		// unless the game is over, and the timer resets to 5.
		if (enemiesLeft <= 0)
		{
			isWaveComplete = true;
			waveCompletePlaque.SetActive(true);

			waveTimer -= Time.deltaTime;
		}

		if (isWaveComplete && waveTimer <= 0 && !isGameOver)
		{
			isWaveComplete = false;
			waveTimer = 5;
			waveCompletePlaque.SetActive(false);
			SpawnNextWave();
		}

		hullDamageLabel.text = hullDamage.ToString() + "%";
		waveLabel.text = wave.ToString();

		if (!isGameOver)
		{
			if (Input.GetKey(KeyCode.Space) || Input.GetKey ("joystick button 0"))
			{
				if (shootTimer <= 0)
				{
					shootTimer = 0.1f;
					Shoot();
				}
			}

			if (Input.GetKey(KeyCode.Mouse1) && shootTimer <= 0)
			{
				shootTimer = 0.1f;
				Shoot();
			}

			float vertAxis = Input.GetAxis("Vertical");
			float horzAxis = Input.GetAxis("Horizontal");

			// Axis input adds its whole value each frame before normalizing. WASD adds 5 ×
			// deltaTime per frame. For example, holding W at deltaTime 0.02 turns (1,0) into
			// (1,0.1), which normalizes to about (0.995,0.0995).
			if (vertAxis > 0 || vertAxis < 0)
			{
				targetDirection.y += vertAxis;
				targetDirection.Normalize();
			}
			if (horzAxis > 0 || horzAxis < 0)
			{
				targetDirection.x += horzAxis;
				targetDirection.Normalize();
			}

			if (Input.GetKey(KeyCode.W))
			{
				targetDirection.y += Time.deltaTime * 5;
				targetDirection.Normalize();
			}

			if (Input.GetKey(KeyCode.S))
			{
				targetDirection.y -= Time.deltaTime * 5;
				targetDirection.Normalize();
			}

			if (Input.GetKey(KeyCode.D))
			{
				targetDirection.x += Time.deltaTime * 5;
				targetDirection.Normalize();
			}

			if (Input.GetKey(KeyCode.A))
			{
				targetDirection.x -= Time.deltaTime * 5;
				targetDirection.Normalize();
			}

			if (Input.GetKey(KeyCode.Escape) && shootTimer <= 0)
			{
				shootTimer = 0.1f;
				Shoot();
			}

			if (Input.GetMouseButton(0))
			{
				// ScreenToWorldPoint reads z as depth from the camera. The steer vector runs from
				// that world point to the ship and is flattened to x/y.
				Vector3 mousePos = Input.mousePosition;
				mousePos.z -= 25;
				Vector3 pos = Camera.main.ScreenToWorldPoint(mousePos);
				Vector3 dir = transform.position - pos;

				dir.z = 0;
				dir.Normalize();
				targetDirection = dir;

				if (shootTimer <= 0)
				{
					shootTimer = 0.1f;

					RaycastHit hit;
					Ray ray = Camera.main.ScreenPointToRay(mousePos);
					// A left-click shot fires only when the ray under the cursor hits an
					// "Enemy"-tagged collider. The cooldown restarts even on a miss.
					if (Physics.Raycast(ray, out hit))
					{
						if(hit.collider.gameObject.tag == "Enemy")
						{
							Shoot();
						}
					}
				}
			}
		}
	}

	public void Shoot()
	{
		GameObject go = GameObject.Instantiate(bullet, spawnPoint.position, Quaternion.identity) as GameObject;
		// The bullet flies along the ship's facing (rotDirection), not its travel direction, with
		// an impulse of 100.
		Vector3 dir = rotDirection;
		dir.Normalize();
		go.GetComponent<Rigidbody>().AddForce(dir * 100, ForceMode.Impulse);
		go.transform.rotation = Quaternion.LookRotation(dir);

	}

	public void AlertAllEnemies()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

		foreach (GameObject go in enemies)
		{
			EnemyHandler handler = go.GetComponent<EnemyHandler>();
			// Applies state 2 and a 60 decision time to the EnemyHandler on every "Enemy"-tagged
			// object.
			handler.SetState(2);
			handler.SetDecitionTime(60f);
		}
	}

	void FixedUpdate()
	{
		if (!isGameOver)
		{
			// Speed grows by the direction's length each physics step and is held between 4 and
			// maxSpeed.
			speed += direction.magnitude;
			if (speed <= 4) speed = 4;
			if (speed >= maxSpeed) speed = maxSpeed;

			// At a 0.02 s step, facing moves 40% of the way toward the target but travel moves
			// only about 1.3%. The nose turns quickly while the path curves slowly.
			rotDirection = Vector3.Lerp(direction, targetDirection, Time.deltaTime * 20);
			direction = Vector3.Lerp(direction, targetDirection, Time.deltaTime / 1.5f);

			transform.position += direction * Time.deltaTime * speed;

			transform.rotation = Quaternion.LookRotation(rotDirection);

			// Keeps the ship on the z = 0 plane the enemies spawn on.
			if (transform.position.z != 0)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y, 0);
			}
		}
	}
}
