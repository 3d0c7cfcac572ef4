using System.Collections;
using UnityEngine;

/// <summary>
/// Fires the bullet prefab along the gun's facing, no faster than fireRate shots a second.
/// </summary>
public class Gun : MonoBehaviour
{
    public GameObject bullet;
    public float bulletSpeed;
    public float fireRate;

    private bool canFire = true;
    private Coroutine fireDelay;

    /// <summary>
    /// Fires one shot if the gun is ready, and reports whether it did.
    /// </summary>
    public bool TryFire()
    {
        if (!canFire)
            return false;

        GameObject shot = Instantiate(bullet, transform.position, transform.rotation);
        // transform.right turns with the weapon, so the bullet flies along the aim.
        shot.GetComponent<Rigidbody2D>().velocity = transform.right * bulletSpeed;
        canFire = false;
        fireDelay = StartCoroutine(FireDelayTimer());
        return true;
    }

    IEnumerator FireDelayTimer()
    {
        // A rate of 5 waits 0.2 seconds.
        yield return new WaitForSeconds(1 / fireRate);
        canFire = true;
    }

    /// <summary>
    /// Makes the gun ready at once; a gun that was deactivated lost its timer.
    /// </summary>
    public void Reset()
    {
        StopCoroutine(fireDelay);
        canFire = true;
    }
}
