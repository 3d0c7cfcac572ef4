/*
 * A skeleton projectile that removes itself five seconds after Awake, or sooner when a Bullet hits
 * it by collision or trigger, shaking the screen through GameManager.Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkeletonProjectileScript : MonoBehaviour
{

    // Awake destroys the projectile after five seconds
    void Awake()
    {
     Destroy(gameObject, 5);   
    }

    void KillEnemy(){
        GameManager.Instance.ShakeScreen(0.1f, 0.1f);
        Destroy(gameObject);
    }

    void OnCollisionEnter2D(Collision2D coll){
        if (coll.gameObject.tag == "Bullet"){
            KillEnemy();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Bullet"){
            KillEnemy();
        }
    }

    IEnumerator StartDestroy(){
        yield return new WaitForSeconds(5);
        Destroy(gameObject);
    }
}
