/*
 * Applies the pickups the player touches, chosen by tag: a timed speed boost, a wave attack
 * spawned where the pickup was, or an ammo refill with a sound. Each handled pickup is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerupManager : MonoBehaviour
{
    private PlayerController playerController;
    private WeaponController weaponController;

    public GameObject waveAttack;
    public float twoXTime;
    public float twoXSpeed;
    float originalSpeed;

    private AudioSource audiosource;

    // Start is called before the first frame update
    void Start()
    {
        playerController = GetComponent<PlayerController>();
        weaponController = GetComponentInChildren<WeaponController>();
        // The base speed is captured once here, and StartTwoX always restores this value after a
        // boost.
        originalSpeed = playerController.speed;
        audiosource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        string collidertag = coll.gameObject.tag;
        if(collidertag == "2xPowerup"){
            playerController.speed = twoXSpeed;
            // Started by name; after twoXTime seconds, StartTwoX puts the base speed back.
            StartCoroutine("StartTwoX");
            Destroy(coll.gameObject);
        }
        else if(collidertag == "PiercePowerup"){
        }
        else if(collidertag == "NukePowerup"){
        }
        else if(collidertag == "WavePowerup"){
            Instantiate(waveAttack, coll.transform.position, coll.transform.rotation);
            Destroy(coll.gameObject);
        }
        else if(collidertag == "Ammo"){
            weaponController.RefillAmmo();
            audiosource.Play();
            Destroy(coll.gameObject);
        }
    }

    IEnumerator StartTwoX(){
        yield return new WaitForSeconds(twoXTime);
        playerController.speed = originalSpeed;
    }

}
