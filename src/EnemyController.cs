using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Shared death handling for shootable enemies: the event, screen shake, sound, item drop and
/// destroy.
/// </summary>
public class EnemyController : MonoBehaviour
{
    public delegate void enemyKilledAction();
    public static event enemyKilledAction OnEnemyKilled;
    public CanSpawnItem cs;
    public AudioManager am;
    private bool killed;
    // Start is called before the first frame update
    void Start()
    {
        cs = GetComponent<CanSpawnItem>();
        // Needs an object tagged GameManager with an AudioManager in the scene.
        am = GameObject.FindGameObjectWithTag("GameManager").GetComponent<AudioManager>();

    }

    // Update is called once per frame
    void Update()
    {
    }

    void KillEnemy() {
        // The destroy waits for the end of the frame, so a second bullet in the same step must
        // not count the kill or drop an item again.
        if (killed)
            return;
        killed = true;

        // Send a notification saying that the enemy was killed.
        if (OnEnemyKilled != null)
            OnEnemyKilled.Invoke();

        GameManager.Instance.ShakeScreen(0.1f, 0.1f);
        am.PlayDeathSound();
        cs.SpawnItem();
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
}
