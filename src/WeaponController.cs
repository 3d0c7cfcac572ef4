/*
 * Shows one of three weapons at a time and aims it at a target point. Start fills ammo, caches
 * each Gun and selects the pistol, and the SetWeapon methods switch through ChangeWeapon. Fire
 * shoots the active Gun and spends rifle or shotgun ammo only on a reported shot, and Update turns
 * the weapon toward the point last given to SetRotate.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{
    // Used for rotating weapon
    private Vector3 rotationTarget;

    // SpriteRenderer component on weapon used for fliping weapon sprite
    private SpriteRenderer sr;

    /// <summary>
    /// Caps restored by Start and RefillAmmo; the pistol has no ammo count and Fire never checks
    /// ammo for it.
    /// </summary>
    public int maxShotgunAmmo;
    public int maxAssaultRifleAmmo;

    public int currentShotgunAmmo;
    public int currentAssaultRifleAmmo;

    private enum WeaponType { Pistol, AssaultRifle, Shotgun };

    public GameObject pistol;
    public GameObject rifle;
    public GameObject shotgun;

    // Gun script for calling TryFire() in Gun.cs
    private Gun pistolGunScript;
    private Gun rifleGunScript;
    private Gun shotgunGunScript;

    private WeaponType currentWeaponType;

    // Use this for initialization
    void Start()
    {
        currentShotgunAmmo = maxShotgunAmmo;
        currentAssaultRifleAmmo = maxAssaultRifleAmmo;
        pistolGunScript = pistol.GetComponent<Gun>();
        rifleGunScript = rifle.GetComponent<Gun>();
        shotgunGunScript = shotgun.GetComponent<Gun>();
        // Must follow the Gun lookups above, because ChangeWeapon calls Reset on the chosen Gun;
        // it also sets sr, which SetRotate dereferences.
        ChangeWeapon(WeaponType.Pistol);
    }

    public void RefillAmmo()
    {
        currentAssaultRifleAmmo = maxAssaultRifleAmmo;
        currentShotgunAmmo = maxShotgunAmmo;
    }

    void ChangeWeapon(WeaponType weaponType)
    {
        currentWeaponType = weaponType;

        // Exactly one weapon object stays active, and sr is pointed at its SpriteRenderer so
        // flipping affects the visible sprite.
        if (weaponType == WeaponType.Pistol)
        {
            pistol.SetActive(true);
            rifle.SetActive(false);
            shotgun.SetActive(false);
            sr = pistol.GetComponent<SpriteRenderer>();
            pistolGunScript.Reset();
        }
        else if (weaponType == WeaponType.AssaultRifle)
        {
            pistol.SetActive(false);
            rifle.SetActive(true);
            shotgun.SetActive(false);
            sr = rifle.GetComponent<SpriteRenderer>();
            rifleGunScript.Reset();
        }
        else if (weaponType == WeaponType.Shotgun)
        {
            pistol.SetActive(false);
            rifle.SetActive(false);
            shotgun.SetActive(true);
            sr = shotgun.GetComponent<SpriteRenderer>();
            shotgunGunScript.Reset();
        }
    }

    // Update is called once per frame
    void Update()
    {
        Rotate();
    }

    public void Fire()
    {
        if (currentWeaponType == WeaponType.Pistol)
        {
            pistolGunScript.TryFire();
        }
        else if (currentWeaponType == WeaponType.AssaultRifle)
        {
            // Ammo is checked before firing and reduced only when TryFire returns true, so a
            // refused shot costs nothing.
            if (currentAssaultRifleAmmo > 0)
            {
                if (rifleGunScript.TryFire())
                {
                    currentAssaultRifleAmmo--;
                }
                
            }
        }
        else if (currentWeaponType == WeaponType.Shotgun)
        {
            if (currentShotgunAmmo > 0)
            {
                if (shotgunGunScript.TryFire())
                {
                    currentShotgunAmmo--;
                }
            }
        }
    }

    /// <summary>
    /// Stores the position of rotation target and decides if weapon should
    /// have its sprite flipped. </summary>
    /// <param name="rotationTarget">
    /// Position of target to rotate weapon towards. </param>
    public void SetRotate(Vector3 rotationTarget)
    {
        this.rotationTarget = rotationTarget;

        // A target left of the weapon gives an angle near 180 degrees, which would draw the sprite
        // upside down; flipping on Y keeps it upright.
        if (this.transform.position.x > rotationTarget.x)
            sr.flipY = true;
        else
            sr.flipY = false;
    }

    public void Rotate()
    {
        float angle = AngleBetweenTwoPoints(rotationTarget, this.transform.position);
        this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }

    float AngleBetweenTwoPoints(Vector3 a, Vector3 b)
    {
        // Angle in degrees from b to a: with a at (1, 1) and b at the origin it returns 45, and a
        // directly left of b gives 180.
        return Mathf.Atan2(a.y - b.y, a.x - b.x) * Mathf.Rad2Deg;
    }

    public void SetWeaponPistol()
    {
        ChangeWeapon(WeaponType.Pistol);
    }

    public void SetWeaponAssaultRifle()
    {
        ChangeWeapon(WeaponType.AssaultRifle);
    }

    public void SetWeaponShotgun()
    {
        ChangeWeapon(WeaponType.Shotgun);
    }
}
