/*
 * Checks the player's movement, aiming, weapon switching, firing, ammo, death on contact and
 * camera following. Each test starts from a quiet level and sets the mouse, keys and frame counts
 * through Runner.Step. Frame counts turn into time at 0.02 s a frame, so 50 frames make one
 * second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests
{
    static Vector2 Position => Play.Player.transform.position;

    [Fact]
    public void WasdMovesThePlayerAtSpeedDiagonalsNoFasterFacingTheMouse()
    {
        var runner = Play.QuietLevel();
        var animator = Play.Player.GetComponent<Animator>();
        // Of the 26 frames, the first passes before input reaches the body, leaving 25 × 0.1 = 2.5
        // units.
        runner.Step("at -5 0 d 26");
        // Input reaches the body a frame later; then 250 x 0.02 x 0.02 a frame.
        Assert.Equal(2.5f, Position.x, 3);
        Assert.True(animator.GetBool("isRunning"));
        // With the mouse to the left, the sprite is flipped on x.
        Assert.True(Play.Player.GetComponent<SpriteRenderer>().flipX);

        var start = Position;
        runner.Step("w d 25");
        // An unnormalized diagonal would cover about 2.5 × √2 ≈ 3.5 units, and this range rules
        // that out.
        Assert.InRange(Vector2.Distance(start, Position), 2.4f, 2.55f);
        Assert.True(Position.y > 1.6f);

        // With no key held and the mouse to the right, running and the flip are both off.
        runner.Step("at 9 0 5");
        Assert.False(animator.GetBool("isRunning"));
        Assert.False(Play.Player.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void WeaponTurnsToTheMouseFlipsOnTheLeftAndKeysLeaveOneGunActive()
    {
        var runner = Play.QuietLevel();
        var guns = Play.Guns;
        runner.Step("at 0 5 3");
        // Aiming straight up turns the weapon's right axis to (0, 1). Key 3 leaves only the
        // shotgun active.
        Assert.Equal(1, guns.transform.right.y, 3);
        Assert.True(guns.shotgun.activeSelf && !guns.pistol.activeSelf && !guns.rifle.activeSelf);

        runner.Step("2");
        runner.Step("at -5 0 5");
        Assert.Equal(-1, guns.transform.right.x, 3);
        // Aiming left flips the rifle on y, so it is not drawn upside down.
        Assert.True(guns.rifle.GetComponent<SpriteRenderer>().flipY);
        Assert.True(guns.rifle.activeSelf && !guns.pistol.activeSelf && !guns.shotgun.activeSelf);

        runner.Step("at 5 0 1");
        Assert.False(guns.pistol.GetComponent<SpriteRenderer>().flipY);
        Assert.True(guns.pistol.activeSelf && !guns.rifle.activeSelf && !guns.shotgun.activeSelf);
    }

    [Fact]
    public void HoldingFireShootsAlongTheAimAtTheFireRateAndAGunChosenAgainFiresAtOnce()
    {
        var runner = Play.QuietLevel();
        runner.Step("at 0 5 5");
        runner.Step("fire 50");
        var bullets = GameObject.FindGameObjectsWithTag("Bullet");
        // The pistol fires 5 a second.
        Assert.Equal(5, bullets.Length);
        // Every bullet travels along the aim at 15 units a second.
        Assert.All(bullets, bullet => Assert.Equal(15, bullet.GetComponent<Rigidbody2D>().velocity.y, 3));

        // The pistol is switched away mid-wait, which ends its timer.
        runner.Step("2");
        runner.Step("1 fire");
        // Picking the pistol and firing in the same step adds a sixth bullet at once.
        Assert.Equal(6, Play.Count("Bullet"));
    }

    [Fact]
    public void TheRifleAndShotgunStopAtNoAmmoWhileThePistolGoesOn()
    {
        var runner = Play.QuietLevel();
        runner.Step("at 5 0 2");
        // 150 frames are three seconds, yet only the rifle's 20 rounds come out.
        runner.Step("fire 150");
        Assert.Equal(0, Play.Guns.currentAssaultRifleAmmo);
        Assert.Equal(20, Play.Count("Bullet"));

        runner.Step("3");
        runner.Step("fire 150");
        Assert.Equal(0, Play.Guns.currentShotgunAmmo);
        // The shotgun's 5 shells take the count from 20 to 25.
        Assert.Equal(25, Play.Count("Bullet"));

        runner.Step("1");
        runner.Step("fire 100");
        // Two seconds of pistol fire at 5 a second add 10 bullets, with no ammo limit.
        Assert.Equal(35, Play.Count("Bullet"));
    }

    [Theory]
    [InlineData("Zombie")]
    [InlineData("Projectile")]
    public void TouchingAnEnemyOrAProjectileLoadsGameOver(string enemy)
    {
        var runner = Play.QuietLevel();
        var skeleton = Scenes.Waves.enemyToSpawn2.GetComponent<SkeletonScript>();
        // Whatever is spawned 0.6 units from the player touches it within ten frames.
        Play.Spawn(enemy == "Zombie" ? Scenes.Waves.enemyToSpawn1 : skeleton.projectile, 0.6f, 0);
        runner.Step("10");
        Assert.Equal("Game Over", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheCameraFollowsThePlayerInsideTheLevelAndAShakeReturnsIt()
    {
        var runner = Play.QuietLevel();
        runner.Step("d 10");
        // The camera trails the player by at most 0.6 units.
        Assert.InRange(Play.Camera.position.x, Position.x - 0.6f, Position.x);

        // Held half a view inside the level's edges.
        var view = UnityEngine.Camera.main;
        runner.Step("d 100");
        // The clamp is half the level width minus half the view width, which is orthographicSize ×
        // aspect.
        Assert.Equal(GameManager.LEVELWIDTH / 2 - view.orthographicSize * view.aspect, Play.Camera.position.x, 3);

        GameManager.Instance.ShakeScreen(0.1f, 0.1f);
        runner.Step("");
        Assert.NotEqual(Vector3.zero, Play.Camera.localPosition);
        // A shake of 0.1 s has ended within ten frames, or 0.2 s.
        runner.Step("10");
        Assert.Equal(Vector3.zero, Play.Camera.localPosition);
    }
}
