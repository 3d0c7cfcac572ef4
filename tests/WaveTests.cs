/*
 * Checks how waves spawn, advance and end in a boss, the message printed for mismatched wave
 * arrays, and the boss's phases and win. Enemies are cleared by placing a bullet on every tagged
 * enemy, which also hits skeleton projectiles. Enemies() keeps only objects with an
 * EnemyController.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WaveTests
{
    static GameObject[] Tagged() => new[] { "Zombie", "Skeleton", "Crow" }.SelectMany(GameObject.FindGameObjectsWithTag).ToArray();

    // Skeleton projectiles share the skeleton's tag.
    static GameObject[] Enemies() => Tagged().Where(o => o.GetComponent<EnemyController>() != null).ToArray();

    static void ShootAll(Runner runner)
    {
        foreach (var enemy in Tagged())
            Play.Shoot(enemy);
        runner.Step("");
    }

    [Fact]
    public void WavesSpawnTheirCountAFewAtATimeRestThenGoOnAndEndWithOneBoss()
    {
        var runner = Play.Scene("Scene1");
        // At most two enemies on screen lets the test watch them arrive a few at a time.
        Scenes.Waves.maxEnemiesOnScreen = 2;
        runner.Step("");
        // The first spawn appears six units from the player.
        Assert.Equal(6, Play.Distance(Enemies().Single()), 3);
        runner.Step("40");
        Assert.Equal(2, Enemies().Length);

        ShootAll(runner);
        runner.Step("30");
        Assert.Single(Enemies());
        ShootAll(runner);
        runner.Step("40");
        Assert.Empty(Enemies());
        // Even with the screen clear, the wave index stays 0 until the rest has passed.
        Assert.Equal(0, Scenes.Waves.currentWaveIndex);

        runner.Step("15");
        Assert.Equal(1, Scenes.Waves.currentWaveIndex);
        // Up to eight rounds of spawning and shooting run until the wave's count reaches zero.
        for (int round = 0; round < 8 && Scenes.Waves.currentWaveEnemies > 0; round++)
        {
            runner.Step("30");
            ShootAll(runner);
        }
        // Away from the middle, where the boss appears after the respite.
        runner.Step("d 60");
        Assert.Equal(1, Play.Count("Boss"));
        runner.Step("d 10");
        // Ten more frames still show one boss, so it is spawned only once.
        Assert.Equal(1, Play.Count("Boss"));
    }

    [Fact]
    public void WaveArraysOfDifferentLengthsPrintTheirMessage()
    {
        var runner = Play.Scene("Scene1");
        // A single spawn rate against the longer enemy-amount array sets off the message on the
        // next step.
        Scenes.Waves.waveSpawnRate = new float[] { 2 };
        Assert.Contains("waveEnemyAmount and waveSpawnRate have different lengths", Play.Printed(() => runner.Step("")));
    }

    [Fact]
    public void TheBossLosesOneHealthABulletChangesPhaseAt75_50_25AndAt0ClearsEnemiesAndWins()
    {
        var runner = Play.QuietLevel();
        var boss = Object.Instantiate(Scenes.Waves.boss, new Vector3(0, 5), Quaternion.identity).GetComponent<BossController>();
        runner.Step("");
        // Starting the boss brings in two crows.
        Assert.Equal(2, Play.Count("Crow"));
        Play.Shoot(boss.gameObject);
        runner.Step("");
        Assert.Equal(99, boss.health);

        boss.health = 75;
        runner.Step("");
        // At 75 health, four zombies appear.
        Assert.Equal(4, Play.Count("Zombie"));
        runner.Step("");
        Assert.True(boss.GetComponent<Rigidbody2D>().velocity.y < 0);

        boss.health = 50;
        runner.Step("");
        // At 50 health, the boss jumps to (0, height) and four skeletons appear.
        Assert.Equal(new Vector3(0, boss.height), boss.transform.position);
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Skeleton").Count(o => o.GetComponent<SkeletonScript>() != null));

        boss.health = 25;
        runner.Step("");
        Assert.Equal(4 + 4 + 1, Play.Count("Zombie"));

        boss.health = 0;
        runner.Step("");
        // At 0 health, the next step loads the You Win scene.
        Assert.Equal("You Win", SceneManager.GetActiveScene().name);
    }
}
