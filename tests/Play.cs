using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps one scene for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes through its host and finds what they hold.</summary>
static class Play
{
    public static Runner Scene(string name)
    {
        UnityEngine.Random.InitState(7);
        var runner = new Runner();
        SceneManager.LoadScene(name);
        runner.Step("");
        return runner;
    }

    /// <summary>The level with its behaviours started and no wave spawns, so only what a test places comes at the player.</summary>
    public static Runner QuietLevel()
    {
        var runner = Scene("Scene1");
        // Kills of placed enemies take the count on screen below zero, so none is let through.
        Scenes.Waves.maxEnemiesOnScreen = int.MinValue;
        runner.Step("");
        return runner;
    }

    public static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    public static WeaponController Guns => Player.transform.GetComponentInChildren<WeaponController>();
    public static Transform Camera => UnityEngine.Camera.main.transform;

    public static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    public static float Distance(GameObject thing) => Vector2.Distance(thing.transform.position, Player.transform.position);

    /// <summary>A copy of the prefab at x, y that goes for the player, as WaveManager spawns one.</summary>
    public static GameObject Spawn(GameObject prefab, float x, float y)
    {
        var enemy = UnityEngine.Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity);
        if (enemy.GetComponent<BasicEnemyController>() is BasicEnemyController zombie)
            zombie.player = Player;
        if (enemy.GetComponent<SkeletonScript>() is SkeletonScript skeleton)
            skeleton.player = Player;
        if (enemy.GetComponent<BirdScript>() is BirdScript crow)
            crow.player = Player;
        return enemy;
    }

    /// <summary>A bullet from the guns' prefab, placed on the target.</summary>
    public static void Shoot(GameObject target) =>
        UnityEngine.Object.Instantiate(Guns.pistol.GetComponent<Gun>().bullet, target.transform.position, Quaternion.identity);

    public static string Printed(Action act)
    {
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
