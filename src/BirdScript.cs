using UnityEngine;

/// <summary>
/// Flies straight at the player; within radius it adds force instead of setting velocity, so it
/// builds momentum near the player.
/// </summary>
public class BirdScript : MonoBehaviour
{
    public GameObject player;
    private Vector2 movement;
    public float speed;
    private Rigidbody2D rb;
    public float radius;
    public float accelFactor;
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
        movement = (playerPos - ourPos).normalized;

        if (transform.position.x < playerPos.x){
            sr.flipX = false;
        }
        else{
            sr.flipX = true;
        }
    }

    // FixedUpdate() is called at fixed intervals
    void FixedUpdate()
    {
        move(movement);
    }


    // Move moves the crow with the movement vector

    void move(Vector2 movement)
    {   
        // Distance is never negative, so Abs has no effect.
        if(Mathf.Abs(Vector2.Distance(player.transform.position, transform.position)) > radius)
            rb.velocity = movement * speed * Time.deltaTime; // Framerate independent movement
        else
            rb.AddForce(movement * accelFactor * speed * Time.deltaTime);
    }

    // Triggers when the crow hits the player
    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Collision");
        if(other.gameObject.tag == "Player"){
            // The crow is removed on touching the player.
            Destroy(gameObject);
        }
    }
}
