using UnityEngine;


/// <summary>
/// Tracks the player through trigger enter and exit, and attacks while the player is inside the
/// trigger.
/// </summary>
public class EnemyAttack : MonoBehaviour
{
    public Transform myself;
    public int attackDamage = 10;               // The amount of health taken away per attack.
    public float timeBetweenAttacks = 3f;       // The time between each attack.
    public float chaseStartRange = 200f;
    public float playerDistance;
    public float rotationDamping;
    public float moveSpeed;
    public float distanceToFire;
   

    GameObject player;
    PlayerHealth playerHealth;
    bool playerInRange;
    float timer;

   
    public AudioClip deathClip;
    AudioSource enemyAudio;

    void Awake ()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerHealth = player.GetComponent<PlayerHealth>();
        enemyAudio = GetComponent<AudioSource>();
    }


    /// <summary>
    /// Compared by reference with the object tagged Player that Awake found.
    /// </summary>
    void OnTriggerEnter (Collider other)
    {
        if(other.gameObject == player)
        {
            playerInRange = true;
        }
    }


    void OnTriggerExit (Collider other)
    {
        if(other.gameObject == player)
        {
            playerInRange = false;
        }
    }


    void Update ()
    {
        timer += Time.deltaTime;
       
 
        if (playerInRange && timer >= timeBetweenAttacks)
        {
            // Attack resets the timer, so it runs once every timeBetweenAttacks seconds while the
            // player stays inside the trigger.
            Attack();
        }
        

       
    }

    void Attack()
    {
        timer = 0f;

        myself.GetComponent<Animation>().CrossFade("ShootStraight", 0.5f);

        RaycastHit hit;
        // Damage needs health above zero and a forward ray whose first hit has the player's tag,
        // "Player"; the tag comparison is case-sensitive.
        if (playerHealth.currentHealth > 0 && Physics.Raycast(transform.position, transform.forward, out hit) && hit.collider.gameObject.tag == "Player")
        {
            playerHealth.TakeDamage(attackDamage);
            enemyAudio.clip = deathClip;
            enemyAudio.Play();
        }      
    }
}
