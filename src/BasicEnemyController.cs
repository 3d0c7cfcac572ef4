using UnityEngine;

/// <summary>
/// Chases the player in a straight line at a constant speed.
/// </summary>
public class BasicEnemyController : MonoBehaviour
{
    public GameObject player;
    private Vector2 movement;
    public float speed;
    private Rigidbody2D rb;
    private SpriteRenderer sr;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 playerPos = player.transform.position;
        Vector2 ourPos = transform.position;
        // Normalized, so only speed sets the pace.
        movement = (playerPos - ourPos).normalized;


        if (playerPos.x < transform.position.x){
            sr.flipX = true;
        }
        else{
            sr.flipX = false;
        }
    }

    // FixedUpdate() is called at fixed intervals
    void FixedUpdate()
    {
        move(movement);
    }


    // Move moves the enemy with the movement vector
    void move(Vector2 movement)
    {
        // speed is scaled by the fixed timestep, so the inspector value must be large to give
        // visible motion.
        rb.velocity = movement * speed * Time.deltaTime;
    }
}
