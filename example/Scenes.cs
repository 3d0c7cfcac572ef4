// The example's scenes and prefabs: what the engine's editor would hold as files, built in code
// with the inspector values that the scripts read.
using UnityEngine;

/// <summary>
/// Holds one builder per scene. On each load Host clears the scene and then runs the builder, so
/// every load rebuilds all objects and prefabs from scratch. The builders share no state except
/// Waves.
/// </summary>
public static class Scenes
{
    /// <summary>The level's wave manager, for the status line.</summary>
    public static WaveManager Waves { get; private set; }

    public static void Register()
    {
        Host.AddScene("Title Screen", TitleScreen);
        // The title's PLAY button loads the level as "Movement", the menu's Play as "Scene1".
        Host.AddScene("Movement", Level);
        Host.AddScene("Scene1", Level);
        // Both end screens use one builder, so they differ only in their scene name.
        Host.AddScene("Game Over", EndScreen);
        Host.AddScene("You Win", EndScreen);
    }

    static GameObject Place(string name, string tag, float x, float y)
    {
        // The tag is set when the object is made, and Program's Status finds objects by these
        // exact strings, such as "Player".
        var thing = new GameObject(name) { tag = tag };
        thing.transform.position = new Vector3(x, y, 0);
        return thing;
    }

    static GameObject Child(string name, Transform parent, float x)
    {
        // Place's world position is overwritten here: once parented, localPosition puts the child
        // x units from the parent.
        var child = Place(name, "Untagged", 0, 0);
        child.transform.parent = parent;
        child.transform.localPosition = new Vector3(x, 0, 0);
        return child;
    }

    // A circle collider, with a Rigidbody2D where the object moves.
    static GameObject Collide(GameObject thing, float radius, bool trigger, bool body)
    {
        // Host skips a pair of colliders when neither has a Rigidbody2D. So buttons and pickups,
        // which get none, only meet objects that do.
        if (body)
            thing.AddComponent<Rigidbody2D>();
        var collider = thing.AddComponent<CircleCollider2D>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        return thing;
    }

    static GameObject Prefab(string name, float radius, bool trigger, bool body)
    {
        var prefab = Host.Prefab(name);
        // The tag is the name, so a count by tag counts every copy. Two prefabs are named "Bullet"
        // and share that tag, and skeleton projectiles are named and tagged "Skeleton".
        prefab.tag = name;
        prefab.AddComponent<SpriteRenderer>();
        return Collide(prefab, radius, trigger, body);
    }

    static void MainCamera(Transform rig)
    {
        var eye = Place("Main Camera", "MainCamera", 0, 0);
        eye.transform.parent = rig;
        // With no rig the camera stands at z -10 in world space. Under the rig it sits at the
        // rig's own position.
        eye.transform.localPosition = new Vector3(0, 0, rig == null ? -10 : 0);
        eye.AddComponent<Camera>();
    }

    static void TitleScreen()
    {
        MainCamera(null);
        // Under the PLAY label that PlayButton draws at (615, 650) on the 1280 x 720 screen.
        Collide(Place("Play Button", "Untagged", 0.4f, -4.4f), 0.8f, false, false).AddComponent<PlayButton>();
        Place("Menu", "Untagged", 0, 0).AddComponent<menucontrol>();
    }

    static void EndScreen()
    {
        MainCamera(null);
        Collide(Place("Main Menu Button", "Untagged", 0, -2), 1, false, false).AddComponent<mainmenubutton>();
        Place("Buttons", "Untagged", 0, 0).AddComponent<buttonscript>();
    }

    static GameObject Enemy(string name, float radius, bool trigger, GameObject twoX, GameObject wave, GameObject ammo)
    {
        // Every enemy gets a body, so even the crow's trigger collider takes part in contacts with
        // colliders that have none.
        var enemy = Prefab(name, radius, trigger, true);
        enemy.AddComponent<EnemyController>();
        var drops = enemy.AddComponent<CanSpawnItem>();
        drops.dropChance = 0.5f;
        drops.twoXDropChance = 0.3f;
        drops.nukeDropChance = 0.2f;
        drops.waveDropChance = 0.2f;
        drops.ammoDropChance = 0.3f;
        drops.TwoXPowerup = twoX;
        drops.WavePowerup = wave;
        drops.Ammo = ammo;
        return enemy;
    }

    /// <summary>
    /// A gun at local x 0.9 starts each bullet clear of the player. The player radius 0.5 plus the
    /// bullet radius 0.1 is 0.6, and contact needs a distance below that sum.
    /// </summary>
    static GameObject AddGun(Transform weapon, string name, GameObject bullet, float fireRate)
    {
        // Ahead of the player's collider, so a bullet starts clear of it.
        var gun = Child(name, weapon, 0.9f);
        gun.AddComponent<SpriteRenderer>();
        var script = gun.AddComponent<Gun>();
        script.bullet = bullet;
        script.bulletSpeed = 15;
        // The wait between shots is 1 / fireRate: the pistol's 5 waits 0.2 s, the rifle's 10 waits
        // 0.1 s and the shotgun's 2 waits 0.5 s.
        script.fireRate = fireRate;
        return gun;
    }

    static void Level()
    {
        // The bullet is a solid body, so it meets solid enemies as OnCollisionEnter2D and trigger
        // enemies such as the crow as OnTriggerEnter2D.
        var bullet = Prefab("Bullet", 0.1f, false, true);
        bullet.AddComponent<BulletScript>();
        var twoX = Prefab("2xPowerup", 0.4f, true, false);
        var wavePowerup = Prefab("WavePowerup", 0.4f, true, false);
        var ammo = Prefab("Ammo", 0.4f, true, false);
        // This is a second prefab named "Bullet", so the wave ring shares the bullet's tag. It is
        // a trigger without a body and meets only objects that have one.
        var ring = Prefab("Bullet", 0.5f, true, false);
        var wave = ring.AddComponent<Wave>();
        wave.circle = new Sprite(1, 1);
        wave.expandFactor = 0.5f;
        wave.fadeSpeed = 0.1f;

        var zombie = Enemy("Zombie", 0.4f, false, twoX, wavePowerup, ammo);
        zombie.AddComponent<BasicEnemyController>().speed = 100;
        zombie.AddComponent<AudioSource>();
        zombie.AddComponent<PlayAudioOnDestroy>();
        // Because Prefab tags by name, each thrown projectile also carries the "Skeleton" tag.
        var projectile = Prefab("Skeleton", 0.2f, true, true);
        projectile.AddComponent<SkeletonProjectileScript>();
        var skeleton = Enemy("Skeleton", 0.4f, false, twoX, wavePowerup, ammo);
        var bones = skeleton.AddComponent<SkeletonScript>();
        bones.speed = 100;
        bones.radius = 4;
        bones.buffer = 0.5f;
        bones.projectile = projectile;
        bones.projectileThrowTime = 1.5f;
        bones.projectileSpeed = 4;
        var crow = Enemy("Crow", 0.3f, true, twoX, wavePowerup, ammo);
        var bird = crow.AddComponent<BirdScript>();
        bird.speed = 150;
        bird.radius = 3;
        bird.accelFactor = 10;

        var boss = Prefab("Boss", 1, true, true).AddComponent<BossController>();
        boss.crow = crow;
        boss.zombie = zombie;
        boss.skeleton = skeleton;
        // The chained assignment gives all four crow spawn speeds the value 3.
        boss.phase1CrowSpawnSpeed = boss.phase2CrowSpawnSpeed = boss.phase3CrowSpawnSpeed = boss.phase4CrowSpawnSpeed = 3;
        boss.phase2ZombieSpawnSpeed = boss.phase3SkeletonSpawnSpeed = 4;
        boss.phase4ZombieSpawnSpeed = boss.phase4SkeletonSpawnSpeed = 5;
        boss.randSpawnSpeed = 3;
        boss.phase2Speed = 50;
        boss.phase3Speed = boss.phase4Speed = 200;
        boss.height = 4;
        boss.width = 6;
        boss.health = 100;

        // The camera becomes a child of this rig, and the rig's CameraController gets the player
        // as its target below.
        var rig = Place("Camera Rig", "Untagged", 0, 0);
        MainCamera(rig.transform);
        var follow = rig.AddComponent<CameraController>();

        // After the camera: ScreenShake finds it in Awake.
        var manager = Place("Game Manager", "GameManager", 0, 0);
        manager.AddComponent<GameManager>();
        manager.AddComponent<ScreenShake>().timeBetweenShake = 0.02f;
        manager.AddComponent<AudioManager>();
        manager.AddComponent<AudioSource>();

        // The player is a solid body of radius 0.5. Zombies and skeletons touch it as collisions,
        // while crows and pickups touch it as triggers.
        var player = Collide(Place("Player", "Player", 0, 0), 0.5f, false, true);
        follow.target = player.transform;
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<PlayerController>().speed = 250;
        player.AddComponent<InputManager>();
        var powerups = player.AddComponent<PowerupManager>();
        powerups.waveAttack = ring;
        powerups.twoXTime = 2;
        powerups.twoXSpeed = 500;
        // The weapon sits at the player's centre, so each gun's 0.9 offset is measured from the
        // player.
        var weapon = Child("Weapon", player.transform, 0);
        var guns = weapon.AddComponent<WeaponController>();
        guns.maxAssaultRifleAmmo = 20;
        guns.maxShotgunAmmo = 5;
        guns.pistol = AddGun(weapon.transform, "Pistol", bullet, 5);
        guns.rifle = AddGun(weapon.transform, "Rifle", bullet, 10);
        guns.shotgun = AddGun(weapon.transform, "Shotgun", bullet, 2);

        // Waves is replaced on every build of the level, so after a reload the status line reads
        // the new manager.
        Waves = Place("Wave Manager", "Untagged", 0, 0).AddComponent<WaveManager>();
        Waves.maxEnemiesOnScreen = 3;
        Waves.waitTimeSeconds = 1;
        Waves.spawnDistance = 6;
        Waves.spawnAreaTarget = player.transform;
        Waves.enemyToSpawn1 = zombie;
        Waves.enemyToSpawn2 = skeleton;
        Waves.enemyToSpawn3 = crow;
        Waves.player = player;
        // There are two waves, and the three arrays below also have one entry per wave. Status
        // prints "wave 1" at index 0 and "boss" once the index reaches 2, the array length.
        Waves.waveEnemyAmount = new float[] { 3, 4 };
        Waves.waveSpawnRate = new float[] { 2, 2 };
        Waves.waveSkeletonChance = new float[] { 40, 60 };
        Waves.waveBirdChance = new float[] { 20, 30 };
        Waves.boss = boss.gameObject;
    }
}
