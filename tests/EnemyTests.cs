/*
 * Checks enemy behaviour by placing enemies, bullets and pick-ups into a quiet level, stepping
 * frames and then reading counts by tag, distances to the player and component state. The three
 * enemy prefabs are taken from the wave manager's spawn slots, and their drops from the zombie
 * prefab's CanSpawnItem. Most hits are made by placing a bullet straight onto the target with
 * Play.Shoot, so they do not depend on aim or flight time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// The first, second and third spawn slots are read as zombie, skeleton and crow, and every
    /// test below depends on that order.
    /// </summary>
    static GameObject Zombie => Scenes.Waves.enemyToSpawn1;
    static GameObject Skeleton => Scenes.Waves.enemyToSpawn2;
    static GameObject Crow => Scenes.Waves.enemyToSpawn3;

    [Fact]
    public void ABulletRemovesTheEnemyAndItselfCountsTheKillShakesAndPlaysTheSounds()
    {
        var runner = Play.QuietLevel();
        var zombie = Play.Spawn(Zombie, 4, 0);
        runner.Step("at 4 0 5");
        runner.Step("fire");
        // The bullet needs a few frames to cross the four units, so frames are stepped until the
        // zombie is gone. The cap of 20 lets the asserts below report a miss instead of looping
        // forever.
        for (int frame = 0; frame < 20 && Play.Count("Zombie") > 0; frame++)
            runner.Step("");

        Assert.Equal(0, Play.Count("Zombie"));
        Assert.Equal(0, Play.Count("Bullet"));
        // Each kill lowers currentWaveEnemies by one: it is 2 here and 1 after the next kill. That
        // is how the double hit below shows it counted once.
        Assert.Equal(2, Scenes.Waves.currentWaveEnemies);
        // A shake shows up as the camera moving off its local origin.
        Assert.NotEqual(Vector3.zero, Play.Camera.localPosition);
        Assert.True(GameObject.FindGameObjectWithTag("GameManager").GetComponent<AudioSource>().isPlaying);
        Assert.True(zombie.GetComponent<AudioSource>().isPlaying);

        // Two bullets in one step still make one kill.
        var second = Play.Spawn(Zombie, 4, 0);
        // Both bullets reach the same zombie in the same step, and the count falls only from 2 to
        // 1.
        Play.Shoot(second);
        Play.Shoot(second);
        runner.Step("");
        Assert.Equal(1, Scenes.Waves.currentWaveEnemies);
    }

    [Fact]
    public void PickUpsBoostSpeedForAWhileRefillAmmoAndSetOffAWaveThatClearsEnemies()
    {
        var runner = Play.QuietLevel();
        var drops = Zombie.GetComponent<CanSpawnItem>();
        var player = Play.Player.GetComponent<PlayerController>();
        Object.Instantiate(drops.TwoXPowerup, new Vector3(0.5f, 0), Quaternion.identity);
        runner.Step("");
        Assert.Equal(500, player.speed);
        Assert.Equal(0, Play.Count("2xPowerup"));
        // 100 frames at 0.02 s make two seconds, by which time the doubled speed of 500 is back to
        // 250.
        runner.Step("100");
        Assert.Equal(250, player.speed);

        Play.Guns.currentAssaultRifleAmmo = Play.Guns.currentShotgunAmmo = 0;
        Object.Instantiate(drops.Ammo, new Vector3(0.5f, 0), Quaternion.identity);
        runner.Step("");
        Assert.Equal((20, 5), (Play.Guns.currentAssaultRifleAmmo, Play.Guns.currentShotgunAmmo));
        Assert.True(Play.Player.GetComponent<AudioSource>().isPlaying);

        Play.Spawn(Zombie, 3, 0);
        Object.Instantiate(drops.WavePowerup, new Vector3(0.5f, 0), Quaternion.identity);
        runner.Step("");
        // The wave pick-up leaves exactly one object tagged Bullet, the ring. Single fails if it
        // made none or more than one.
        var ring = GameObject.FindGameObjectsWithTag("Bullet").Single();
        runner.Step("4");
        // Four frames later the ring is over twice its size and below 0.8 alpha, so it grows and
        // fades as time passes.
        Assert.True(ring.transform.localScale.x > 2);
        Assert.True(ring.GetComponent<SpriteRenderer>().color.a < 0.8f);
        runner.Step("10");
        Assert.Equal(0, Play.Count("Zombie"));
        Assert.Equal(0, Play.Count("Bullet"));
    }

    [Fact]
    public void DropsFollowTheirChanceBands()
    {
        Play.QuietLevel();
        var drops = Play.Spawn(Zombie, 8, 8).GetComponent<CanSpawnItem>();
        string[] items = { "2xPowerup", "WavePowerup", "Ammo" };
        // drop, 2x, nuke, wave chance, then what drops; the rest of the band is ammo.
        var bands = new[] { (0f, 1f, 0f, 0f, null), (1f, 1f, 0f, 0f, "2xPowerup"), (1f, 0f, 1f, 0f, null), (1f, 0f, 0f, 1f, "WavePowerup"), (1f, 0f, 0f, 0f, "Ammo") };
        foreach (var (drop, twoX, nuke, wave, item) in bands)
        {
            (drops.dropChance, drops.twoXDropChance, drops.nukeDropChance, drops.waveDropChance) = (drop, twoX, nuke, wave);
            // Counts are taken before each roll, so items dropped by earlier bands do not upset
            // the check.
            int before = items.Sum(Play.Count), itemBefore = item == null ? 0 : Play.Count(item);
            drops.SpawnItem();
            // The nuke band adds nothing to the three tags, because its item is not among them.
            // The last band, with every chance at zero, falls through to ammo.
            Assert.Equal(item == null ? before : before + 1, items.Sum(Play.Count));
            if (item != null)
                Assert.Equal(itemBefore + 1, Play.Count(item));
        }
    }

    [Fact]
    public void ZombiesAndCrowsChaseCrowsSpeedUpCloseAndSkeletonsThrowAtThePlayer()
    {
        var runner = Play.QuietLevel();
        var zombie = Play.Spawn(Zombie, 6, 0);
        var crow = Play.Spawn(Crow, 0, -6);
        var skeleton = Play.Spawn(Skeleton, 0, 8);
        runner.Step("20");
        // 19 frames at 2 and 3 units a second, once Start has run.
        Assert.Equal(6 - 0.76f, Play.Distance(zombie), 3);
        Assert.Equal(6 - 1.14f, Play.Distance(crow), 3);
        // The crow starts straight below the player, so all of its speed of 3 is upward.
        Assert.Equal(3, crow.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.True(Play.Distance(skeleton) < 8);
        // The thrown projectile shares the Skeleton tag and is told apart by having no
        // SkeletonScript.
        var projectile = GameObject.FindGameObjectsWithTag("Skeleton").Single(o => o.GetComponent<SkeletonScript>() == null);
        Assert.Equal(-4, projectile.GetComponent<Rigidbody2D>().velocity.y, 3);

        // 35 more frames bring the crow close, and its speed then goes past its base of 3.
        runner.Step("35");
        Assert.True(Vector2.Distance(crow.GetComponent<Rigidbody2D>().velocity, Vector2.zero) > 3.5f);
    }

    [Fact]
    public void ASkeletonBacksOffInsideItsRingHoldsOnItAndClosesFromOutside()
    {
        var runner = Play.QuietLevel();
        var near = Play.Spawn(Skeleton, 2.5f, 0);
        var onRing = Play.Spawn(Skeleton, -4, 0);
        var far = Play.Spawn(Skeleton, 0, -6);
        runner.Step("5");
        Assert.True(Play.Distance(near) > 2.5f);
        // Four units is the ring: the skeleton placed on it stays there to three places, the one
        // at 2.5 moves out and the one at 6 moves in.
        Assert.Equal(4, Play.Distance(onRing), 3);
        Assert.True(Play.Distance(far) < 6);
    }

    [Fact]
    public void AProjectileIsRemovedByABulletWithAShakeOrAfterFiveSeconds()
    {
        var runner = Play.QuietLevel();
        var projectile = Skeleton.GetComponent<SkeletonScript>().projectile;
        var shot = Object.Instantiate(projectile, new Vector3(5, 5), Quaternion.identity);
        var left = Object.Instantiate(projectile, new Vector3(-5, 5), Quaternion.identity);
        Play.Shoot(shot);
        runner.Step("");
        Assert.Equal(1, Play.Count("Skeleton"));
        Assert.NotEqual(Vector3.zero, Play.Camera.localPosition);

        // One step plus 245 makes 246 frames, or 4.92 s, and the projectile is still there. Five
        // more frames make 5.02 s, and it is gone.
        runner.Step("245");
        Assert.Equal(1, Play.Count("Skeleton"));
        runner.Step("5");
        Assert.Equal(0, Play.Count("Skeleton"));
    }
}
