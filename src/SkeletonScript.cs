using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a ring distance from the player and throws projectiles at a fixed interval.
/// </summary>
public class SkeletonScript : MonoBehaviour
{
    public GameObject player;
    private Vector2 movement;
    public float speed;
    private Rigidbody2D rb;
    public float radius;
    private SpriteRenderer sr;
    public float buffer;

    

    // Variables for projectile
    public GameObject projectile;
    public float projectileThrowTime;
    public float projectileSpeed;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();

        // Started by name, so it can be stopped by the same string.
        StartCoroutine("ThrowProjectile");
        
        
    }

    void Update() {
        Vector2 playerPos = player.transform.position;
        Vector2 ourPos = transform.position;
        movement = (playerPos - ourPos).normalized;

        if (transform.position.x < playerPos.x){
            // The flip is the reverse of the crow's test.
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

    void move(Vector2 movement)
    {   
        // Prevents the skeltons from just colliding with the player (They move closer to player but stop when in specified radius buffer)
        if(Vector2.Distance(player.transform.position, transform.position) > radius + buffer)
            rb.velocity = movement * speed * Time.deltaTime; // Framerate independent movement
        else if(Vector2.Distance(player.transform.position, transform.position) < radius - buffer)
            rb.velocity = -movement * speed * Time.deltaTime;
        else
            rb.velocity = Vector2.zero;
            

        
        
    }

    // Projectiles:
    IEnumerator ThrowProjectile(){
        // Loops until the skeleton is destroyed; the first throw happens at spawn.
        while(true){
            float angle = AngleBetweenTwoPoints(player.transform.position, transform.position);
            Quaternion rotation = Quaternion.Euler(new Vector3(0, 0, angle));

            var c = Instantiate(projectile, transform.position, rotation);

            // Speed is set once here and is not scaled by time.
            c.GetComponent<Rigidbody2D>().velocity = (player.transform.position - transform.position).normalized * projectileSpeed; // Constant velocity towards player;

            yield return new WaitForSeconds(projectileThrowTime);
        }
        
    }
    float AngleBetweenTwoPoints(Vector3 a, Vector3 b) {
            // Angle in degrees from b to a, range -180 to 180, used as the z rotation.
            return Mathf.Atan2(a.y - b.y, a.x - b.x) * Mathf.Rad2Deg;
    }
}
