using UnityEngine;

public class BulletScript : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The bullet is destroyed on any hit, solid or trigger, whatever it touches.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll){
        Destroy(gameObject);
    }

    void OnTriggerEnter2D (Collider2D coll)
    {
        Destroy (gameObject);
    }
}
