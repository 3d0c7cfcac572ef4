/*
 * Decides what an enemy drops, if anything. SpawnItem first rolls against dropChance, then rolls
 * again and picks an item from cumulative chance bands, placing it at this object's position and
 * rotation.
 */
using UnityEngine;

public class CanSpawnItem : MonoBehaviour
{
    public float dropChance;

    public float twoXDropChance;
    public float nukeDropChance;
    public float waveDropChance;
    public float ammoDropChance;
    public GameObject TwoXPowerup;
    public GameObject WavePowerup;
    public GameObject Ammo;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SpawnItem(){
        float randomChance = Random.Range(0f, 1f); // Random float generator inclusive on both sides
        if(randomChance <= dropChance){
            randomChance = Random.Range(0f, 1f);
            // The second roll is compared with running sums. With twoX 0.2, nuke 0.1 and wave 0.3,
            // a roll of 0.45 is past 0.3 but within 0.6, so it spawns the wave pickup; any roll
            // above 0.6 gives Ammo.
            if(randomChance <= twoXDropChance){
                Instantiate(TwoXPowerup, transform.position, transform.rotation);
            }
            else if(randomChance <= twoXDropChance + nukeDropChance){
                
            }
            else if(randomChance <= twoXDropChance + nukeDropChance + waveDropChance){
                Instantiate(WavePowerup, transform.position, transform.rotation);
            }
            else{
                Instantiate(Ammo, transform.position, transform.rotation);
            }
        }
    }
}
