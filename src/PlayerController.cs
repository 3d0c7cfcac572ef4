using UnityEngine;
using UnityEngine.SceneManagement;

// This class moves the player
public class PlayerController : MonoBehaviour
{

    public float speed; // Speed is a modifiable variable in the inspector so feel free to play around with it as necessary
    private Vector2 movement; // Movement is movement vector which are simple x and y coordinates
    private Rigidbody2D rb; // RB is a reference to the player's rigidbody given by Unity
    private SpriteRenderer sr;
    private Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    // This determines the direction the play is facing (If the mouse is on the right side, then be facing right, etc.)
    public void DecideDirection(Vector3 mousePosition)
    {
        // Faces left when the cursor is left of the player.
        if (transform.position.x > mousePosition.x)
        {
            sr.flipX = true;
        }
        else
        {
            sr.flipX = false;
        }
    }

    // Updates our movement according to player keyboard keys (Set by Input Manager)
    public void SetMovementVector(Vector2 movement)
    {
        // Called from InputManager every frame.
        this.movement = movement;
    }

    // FixedUpdate() is called at fixed intervals
    void FixedUpdate()
    {
        move(movement);
    }

    // Move moves the player with the movement vector
    void move(Vector2 movement)
    {   
        // Movement, which means the player can now slide along walls and along blockage.
        rb.velocity = movement * speed * Time.deltaTime;
        // The running animation follows actual input velocity, not position change.
        if(rb.velocity != Vector2.zero){
            animator.SetBool("isRunning", true);
        }
        else{
            animator.SetBool("isRunning", false);
        }    
    }

    // Triggers when player collides with enemy
    void OnCollisionEnter2D(Collision2D coll){
        // Touching any enemy ends the run, whether it is a solid collider or a trigger.
        if(coll.gameObject.tag == "Crow" || coll.gameObject.tag == "Skeleton" || coll.gameObject.tag == "Zombie"){
            SceneManager.LoadScene("Game Over");
        }
    }

    // Triggers when player collides with enemy projectile
    void OnTriggerEnter2D (Collider2D coll)
    {
        if(coll.gameObject.tag == "Crow" || coll.gameObject.tag == "Skeleton" || coll.gameObject.tag == "Zombie"){
            SceneManager.LoadScene("Game Over");
        }
    }
}
