/*
 * Drives an enemy that runs at the player on a NavMeshAgent until within distancesum, then stands
 * and fires at a fixed interval. Each frame, Update picks the chase or attack branch from the
 * distance. The attack branch adds up timer and calls Attack once it reaches timeBetweenAttacks,
 * and Attack resets it; on other attack frames DisableEffects hides the gun line and light. Attack
 * damages the player through PlayerHealth and draws a shot line clipped by a raycast on the
 * Shootable layer.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

    public Transform Myself;

    public AudioClip[] footstepSound;

    public float distancesum = 50f;             // The distance at which the enemy stops and attacks.
    public float timeBetweenAttacks = 3f;       // The time between each attack.
    public int attackDamage = 10;               // The amount of health taken away per attack.
    public float range = 100f;                   // The distance the gun can fire.

    float distance;
    float timer;

    private bool isWalk = false;
    private bool isAttack = false;
    bool playerInRange;
    Transform player;                   // Reference to the player's position.
    PlayerHealth playerHealth;          // Reference to the player's health.
    NavMeshAgent nav;                   // Reference to the nav mesh agent.

    public float rotationDamping;

    Ray shootRay;
    RaycastHit shootHit;
    int shootableMask;
    ParticleSystem gunParticles;
    LineRenderer gunLine;
    AudioSource gunAudio;
    Light gunLight;

    void Awake()
    {
        // Set up the references.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        // Awake needs a GameObject tagged Player that carries a PlayerHealth component.
        playerHealth = player.GetComponent<PlayerHealth>();
        nav = GetComponent<NavMeshAgent>();

        shootableMask = LayerMask.GetMask("Shootable");
        // GetComponentInChildren checks this object first and then its children, so each gun part
        // is the first of its type found in that hierarchy.
        gunParticles = GetComponentInChildren<ParticleSystem>();
        gunLine = GetComponentInChildren<LineRenderer>();
        gunAudio = GetComponentInChildren<AudioSource>();
        gunLight = GetComponentInChildren<Light>();
    }

    void Start()
    {
        Myself.GetComponent<Animation>().CrossFade("Idle2");
    }

    void Update()
    {
        distance = Vector3.Distance(Myself.position, player.position);

        // While chasing, the body is non-kinematic, the agent is re-aimed at the player's current
        // position every frame, and lookAtPlayer turns the enemy gradually.
        if (distance > distancesum)
        {
            GetComponent<Rigidbody>().isKinematic = false;
            Myself.GetComponent<Animation>().CrossFade("RunForward", 0.3f);
            nav.SetDestination(player.position);
            lookAtPlayer();
        }

        // The two tests split exactly at distancesum, so each frame runs one branch: with 50, a
        // distance of 50 attacks and 50.1 chases.
        if (distance <= distancesum)
        {
            playerInRange = true;
            // Setting the destination to the enemy's own position stops the agent, and the
            // kinematic body is not pushed by forces while it shoots.
            nav.SetDestination(transform.position);
            Myself.GetComponent<Animation>().CrossFade("ShootStraight", 0.3f);
            timer += Time.deltaTime;
            GetComponent<Rigidbody>().isKinematic = true;
            
            // Timer only grows in this branch, so time spent chasing does not count toward a shot.
            // With 3 seconds, the shot fires on the first frame where the sum reaches 3. The line
            // and light it turns on are hidden by the else branch on the next frame.
            if (timer >= timeBetweenAttacks && playerInRange )
            {
                Attack();
            }
            else
            {
                DisableEffects();
            } 
           
        }

    }

    void lookAtPlayer()
    {
        Quaternion rotation = Quaternion.LookRotation(player.position - transform.position);
        // Slerp by deltaTime times rotationDamping covers a fraction of the remaining turn each
        // frame. Damping 2 at 60 fps turns about 3% of the way per frame, and damping 0 never
        // turns.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);

    }


    void Attack()
    {
        timer = 0f;
        gunAudio.Play();
        gunLight.enabled = true;

        // If the player has health to lose...
        if (playerHealth.currentHealth > 0)
        {
            Myself.GetComponent<Animation>().CrossFade("ShootStraight", 0.3f);
          
            // ... damage the player.
            playerHealth.TakeDamage(attackDamage);
        }


        gunLine.enabled = true;
        gunLine.SetPosition(0, transform.position);
        shootRay.origin = transform.position;
        shootRay.direction = transform.forward;
        // The line ends at the first Shootable hit within range, or else at full range along the
        // enemy's forward direction, 100 units by default. The damage above does not depend on
        // this hit.
        gunLine.SetPosition(1, Physics.Raycast(shootRay, out shootHit, range, shootableMask) ? shootHit.point : shootRay.origin + shootRay.direction * range);
    }

    public void DisableEffects ()
    {
        gunLine.enabled = false;
        gunLight.enabled = false;
    }
}
