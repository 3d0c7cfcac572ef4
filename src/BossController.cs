/*
 * Runs a four-stage boss fight driven by health. Each frame, Update compares health with 75, 50,
 * 25 and 0, and on each crossing it stops the running spawn and movement coroutines and starts the
 * next set. Every spawner and mover is a coroutine that restarts itself and stores its newest
 * handle in a field, and that handle is what the next stage stops. Spawned crows, zombies and
 * skeletons are given the player found at Start. At zero health it clears the tagged enemies and
 * loads the win scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BossController : MonoBehaviour
{
    public GameObject player;
    
    public GameObject crow;
    public GameObject zombie;
    public GameObject skeleton;
    // Public floats are spawn speeds (1/attack rate)
    public float phase1CrowSpawnSpeed;
    public float phase2CrowSpawnSpeed;
    public float phase3CrowSpawnSpeed;
    public float phase4CrowSpawnSpeed;

    /// <summary>
    /// Like the crow values, each is the number of seconds waited between waves of that enemy in
    /// the named stage, so a larger value means fewer waves.
    /// </summary>
    public float phase2ZombieSpawnSpeed;
    public float phase4ZombieSpawnSpeed;
    public float phase3SkeletonSpawnSpeed;
    public float phase4SkeletonSpawnSpeed;
    /// <summary>
    /// Seconds between the stage-four spawns of one zombie and one skeleton at random spots.
    /// </summary>
    public float randSpawnSpeed;

    // Private coroutines assure that the spawn speed can be changed on the fly
    private Coroutine coroutineCrow;
    private Coroutine coroutineZombie;
    private Coroutine coroutineSkeleton;
    /// <summary>
    /// Each mover handle is reassigned every time its mover restarts itself, and that stored handle
    /// is the one the next stage stops.
    /// </summary>
    private Coroutine phase2Move;
    private Coroutine phase3Move;
    private Coroutine phase4Move;
    private Coroutine randSpawn;

    // Boss info
    private Rigidbody2D rb;
    private Vector2 playerPos;
    private Vector2 movement;
    /// <summary>
    /// These speeds are multiplied by Time.fixedDeltaTime before being written to the velocity.
    /// </summary>
    public float phase2Speed;
    public float phase3Speed;
    public float phase4Speed;
    /// <summary>
    /// Half-extents of the area used by the stage-three path, the stage-four random direction and
    /// the random spawn positions.
    /// </summary>
    public float height;
    public float width;
    public float radius;
    private float angle;
    public float health;

    // Phases (Used as triggers to boss phase changes)
    private float phase1Start;
    private float phase2;
    private float phase3;
    private float phase4;
    private bool defeated;

    

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // The player is looked up by tag here, replacing any inspector value, and this reference
        // is what every spawned enemy receives.
        player = GameObject.FindGameObjectWithTag("Player");
        // Stage one is only crow waves; Update swaps this spawner out when stage two begins.
        phase1();
    }

    // Currently bullets only do one damage (Damage probabaly needs to be a property of the player or gun)
    void OnTriggerEnter2D(Collider2D coll){
        if (coll.gameObject.tag == "Bullet"){
            Debug.Log("Collide");
            // Each Bullet trigger removes one point, so a boss given 100 health changes stage
            // every 25 hits.
            health -= 1;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Toggles from phase to phase (Phase1 = 0, 1, 2, Phase2 = 0, 1, 2, Phase3 = 0, 1, 2, Phase4 = 0, 1, 2)
        if (health <= 75){ 
            // These checks run before the branch chain, so a crossing acts in the same frame: a
            // hit taking health from 76 to 75 sets phase1Start to 2 here, and the stage-two branch
            // below fires at once.
            phase1Start = 2;
        }
        if (health <= 50){
            phase2 = 2;
        }
        if (health <= 25){
            phase3 = 2;
        }
        if (health <= 0){
            phase4 = 2;
        }
        Debug.Log(health);

        // Only one branch runs per frame, and each sets its own flag to 1 so it cannot fire again.
        // For example, stage two starts only while health is above 50 and at most 75 and phase2 is
        // still 0.
        if (health > 75 && phase1Start == 0){
            phase1Start = 1;
        }
        else if(health >= 50 && phase1Start == 2 && phase2 == 0){
            // Stopping the stored handle works because Crows stores each of its restarts in
            // coroutineCrow.
            StopCoroutine(coroutineCrow);
            coroutineCrow = StartCoroutine(Crows(phase2CrowSpawnSpeed));
            coroutineZombie = StartCoroutine(Zombies(phase2ZombieSpawnSpeed));
            // Phase2Movement stores each of its restarts in phase2Move, and stage three stops that
            // handle.
            StartCoroutine(Phase2Movement());
            phase2 = 1;
        }
        else if(health >= 25 && phase1Start == 2 && phase2 == 2 && phase3 == 0){
            StopCoroutine(coroutineCrow);
            StopCoroutine(coroutineZombie);
            StopCoroutine(phase2Move);
            // Velocity is cleared and the boss is placed at (0, height), so the first check in
            // Phase3Movement picks the leftward leg.
            rb.velocity = Vector3.zero;
            coroutineCrow = StartCoroutine(Crows(phase3CrowSpawnSpeed));
            coroutineSkeleton = StartCoroutine(Skeletons(phase3SkeletonSpawnSpeed));
            transform.position = new Vector2(0, height);
            phase3Move = StartCoroutine(Phase3Movement());
            phase3 = 1;
        }
        else if(health > 0 && phase1Start == 2 && phase2 == 2 && phase3 == 2 && phase4 == 0){
            StopCoroutine(coroutineCrow);
            StopCoroutine(coroutineSkeleton);
            StopCoroutine(phase3Move);
            coroutineCrow = StartCoroutine(Crows(phase4CrowSpawnSpeed));
            coroutineZombie = StartCoroutine(Zombies(phase4ZombieSpawnSpeed));
            coroutineSkeleton = StartCoroutine(Skeletons(phase4SkeletonSpawnSpeed));
            randSpawn = StartCoroutine(RandomSpawn());
            phase4Move = StartCoroutine(Phase4Movement());
            phase4 = 1;
        }
        else if (phase4 == 2){
            // Every spawner and mover is stopped before the sweep, so no new wave appears after
            // the enemies are cleared.
            StopCoroutine(coroutineCrow);
            StopCoroutine(coroutineZombie);
            StopCoroutine(coroutineSkeleton);
            StopCoroutine(randSpawn);
            StopCoroutine(phase4Move);
            // Enemies are found by tag, so only objects tagged Zombie, Skeleton or Crow are
            // removed.
            GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
            foreach(GameObject zom in zombies){
                Destroy(zom);
            }

            GameObject[] skeletons = GameObject.FindGameObjectsWithTag("Skeleton");
            foreach(GameObject skel in skeletons){
                Destroy(skel);
            }

            GameObject[] crows = GameObject.FindGameObjectsWithTag("Crow");
            foreach(GameObject bird in crows){
                Destroy(bird);
            }
            defeated = true;
            SceneManager.LoadScene("You Win");

            
            // The scene load takes effect after this frame, so the boss is still destroyed here.
            Destroy(gameObject);
        }
        playerPos = player.transform.position;
        // The offset to the player is not normalized, so the stage-two chase speed grows with
        // distance. At 4 units away, phase2Speed 50 and a 0.02 s fixed step give a velocity of 4
        // units per second.
        movement = playerPos - new Vector2(transform.position.x, transform.position.y);
    }

    void phase1(){
        coroutineCrow = StartCoroutine(Crows(phase1CrowSpawnSpeed));
    }

    // Moves towards the player
    IEnumerator Phase2Movement(){
        // The movement coroutines run every rendered frame, so speeds are scaled by the fixed
        // step, as the other movers' are, rather than by the varying frame time.
        rb.velocity = movement*phase2Speed*Time.fixedDeltaTime;
        // Waits one frame before restarting, so the velocity follows the movement value recomputed
        // in each Update.
        yield return 0;
        phase2Move = StartCoroutine(Phase2Movement());
    }

    // Moves in a square
    IEnumerator Phase3Movement(){
        // The heading changes only when a bound is reached, so the boss travels (0,height) to
        // (-width,0) to (0,-height) to (width,0) and back. Later checks override earlier ones in
        // the same frame.
        if (transform.position.y >= height){
            rb.velocity = (new Vector3(-width, 0, 0) - transform.position).normalized * phase3Speed * Time.fixedDeltaTime;
        }
        if (transform.position.x <= -width){
            rb.velocity = (new Vector3(0, -height, 0) - transform.position).normalized * phase3Speed * Time.fixedDeltaTime;
        }
        if (transform.position.y <= -height){
            rb.velocity = (new Vector3(width, 0, 0) - transform.position).normalized * phase3Speed * Time.fixedDeltaTime;        
        }
        if (transform.position.x >= width){
            rb.velocity = (new Vector3(0, height, 0) - transform.position).normalized * phase3Speed * Time.fixedDeltaTime;        
        }
        yield return 0;
        phase3Move = StartCoroutine(Phase3Movement());
    }

    // Moves in a random way
    IEnumerator Phase4Movement(){
        // The random point is normalized, so only its angle matters; a new direction is chosen
        // every 0.1 s.
        rb.velocity = new Vector3(Random.Range(-width, width), Random.Range(-height, height)).normalized * phase4Speed * Time.fixedDeltaTime;
            yield return new WaitForSeconds(0.1f);
        phase4Move = StartCoroutine(Phase4Movement());
    }

    // Spawns a zombie and a skeleton at random positions
    IEnumerator RandomSpawn(){
        // Positions span the whole ±width by ±height box rather than being placed around the boss.
        var z1 = Instantiate(zombie, new Vector3(Random.Range(-width, width), Random.Range(-height, height)), Quaternion.identity);
        var s1 = Instantiate(skeleton, new Vector3(Random.Range(-width, width), Random.Range(-height, height)), Quaternion.identity);

        // Spawned enemies read player in their Update, so it is set right after instantiation.
        z1.GetComponent<BasicEnemyController>().player = player;
        s1.GetComponent<SkeletonScript>().player = player;

        yield return new WaitForSeconds(randSpawnSpeed);
        randSpawn = StartCoroutine(RandomSpawn());
    }

    IEnumerator Crows(float spawnSpeed){
        // Two crows are placed 0.25 units to either side of the boss, wherever it is when the wave
        // fires.
        var bird1 = Instantiate(crow, transform.position - new Vector3(0.25f, 0, 0), Quaternion.identity);
        var bird2 = Instantiate(crow, transform.position + new Vector3(0.25f, 0, 0), Quaternion.identity);

        bird1.GetComponent<BirdScript>().player = player;
        bird2.GetComponent<BirdScript>().player = player;

        yield return new WaitForSeconds(spawnSpeed);
        // Restarting with the same spawnSpeed and storing the new handle keeps coroutineCrow
        // pointing at the live loop for the next StopCoroutine.
        coroutineCrow = StartCoroutine(Crows(spawnSpeed));
    }

    IEnumerator Zombies(float spawnSpeed){
        // Four zombies are placed one unit to the left, right, below and above the boss.
        var z1 = Instantiate(zombie, transform.position - new Vector3(1, 0, 0), Quaternion.identity);
        var z2 = Instantiate(zombie, transform.position + new Vector3(1, 0, 0), Quaternion.identity);

        var z3 = Instantiate(zombie, transform.position - new Vector3(0, 1, 0), Quaternion.identity);
        var z4 = Instantiate(zombie, transform.position + new Vector3(0, 1, 0), Quaternion.identity);

        z1.GetComponent<BasicEnemyController>().player = player;
        z2.GetComponent<BasicEnemyController>().player = player;
        z3.GetComponent<BasicEnemyController>().player = player;
        z4.GetComponent<BasicEnemyController>().player = player;

        yield return new WaitForSeconds(spawnSpeed);
        coroutineZombie = StartCoroutine(Zombies(spawnSpeed));
    }

    IEnumerator Skeletons(float spawnSpeed){
        // Four skeletons are placed on the diagonals, one unit out on each axis.
        var s1 = Instantiate(skeleton, transform.position + new Vector3(1, 1, 0), Quaternion.identity);
        var s2 = Instantiate(skeleton, transform.position + new Vector3(1, -1, 0), Quaternion.identity);
        var s3 = Instantiate(skeleton, transform.position + new Vector3(-1, 1, 0), Quaternion.identity);
        var s4 = Instantiate(skeleton, transform.position + new Vector3(-1, -1, 0), Quaternion.identity);

        s1.GetComponent<SkeletonScript>().player = player;
        s2.GetComponent<SkeletonScript>().player = player;
        s3.GetComponent<SkeletonScript>().player = player;
        s4.GetComponent<SkeletonScript>().player = player;

        yield return new WaitForSeconds(spawnSpeed);
        coroutineSkeleton = StartCoroutine(Skeletons(spawnSpeed));
    }
}
