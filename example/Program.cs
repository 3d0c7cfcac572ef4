// The example: plays the engine's host part. It registers the scenes, loads "Title Screen" and
// turns each line of standard input into one step of input and frames, then prints what the game shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Runner
{
    static readonly Dictionary<string, KeyCode> Keys = new Dictionary<string, KeyCode>
    {
        ["w"] = KeyCode.W, ["a"] = KeyCode.A, ["s"] = KeyCode.S, ["d"] = KeyCode.D,
        ["1"] = KeyCode.Alpha1, ["2"] = KeyCode.Alpha2, ["3"] = KeyCode.Alpha3, ["fire"] = KeyCode.Mouse0,
    };

    Vector3? aim;
    IReadOnlyList<string> shownLabels = new List<string>();

    public Runner()
    {
        Scenes.Register();
        SceneManager.LoadScene("Title Screen");
        // The first frame builds the scene, the second starts and draws it.
        Host.Frame();
        Host.Frame();
    }

    static void Main()
    {
        var runner = new Runner();
        Console.WriteLine(runner.Status());
        string line;
        while (!Host.QuitCalled && (line = Console.ReadLine()) != null)
            Console.WriteLine(runner.Step(line));
    }

    /// <summary>
    /// Words: w a s d held, 1 2 3 pressed, fire (left button held), at X Y (mouse over that world
    /// point), press NAME (a UI button's click), and a number of frames (1 if none). Keys not named
    /// are released.
    /// </summary>
    public string Step(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var held = new HashSet<KeyCode>();
        int frames = 1;
        for (int i = 0; i < words.Length; i++)
        {
            if (Keys.TryGetValue(words[i], out var key))
                held.Add(key);
            else if (words[i] == "at" && i + 2 < words.Length)
                aim = new Vector3(Number(words[++i]), Number(words[++i]));
            else if (words[i] == "press" && i + 1 < words.Length)
                Host.Send(words[++i]);
            else if (!int.TryParse(words[i], out frames))
                return "unknown word: " + words[i];
        }
        foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
            Host.SetKey(key, held.Contains(key));
        for (int frame = 0; frame < frames; frame++)
        {
            // The mouse stays over the world point as the camera moves.
            if (aim != null && Camera.main != null)
                Input.mousePosition = Camera.main.WorldToScreenPoint(aim.Value);
            Host.Frame();
        }
        return Status();
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    /// <summary>The scene, and in the level what it holds; then the labels if they changed.</summary>
    public string Status()
    {
        var text = "[" + SceneManager.GetActiveScene().name + "]";
        var player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            var p = player.transform.position;
            var guns = player.transform.GetComponentInChildren<WeaponController>();
            string gun = guns.pistol.activeSelf ? "pistol" : guns.rifle.activeSelf ? "rifle" : "shotgun";
            // Skeleton projectiles share the skeleton's tag.
            int skeletons = GameObject.FindGameObjectsWithTag("Skeleton").Count(o => o.GetComponent<SkeletonScript>() != null);
            var waves = Scenes.Waves;
            var boss = GameObject.FindGameObjectWithTag("Boss");
            text += FormattableString.Invariant($" player ({p.x:0.00}, {p.y:0.00}) gun {gun} ammo: rifle {guns.currentAssaultRifleAmmo} shotgun {guns.currentShotgunAmmo}")
                + $" | zombies {Count("Zombie")} skeletons {skeletons} crows {Count("Crow")} items {Count("2xPowerup") + Count("WavePowerup") + Count("Ammo")}"
                + " | wave " + (waves.currentWaveIndex < waves.waveEnemyAmount.Length ? (waves.currentWaveIndex + 1).ToString() : "boss")
                + " | boss " + (boss == null ? "-" : boss.GetComponent<BossController>().health.ToString(CultureInfo.InvariantCulture));
        }
        if (!Host.Labels.SequenceEqual(shownLabels))
        {
            shownLabels = Host.Labels;
            text += string.Concat(shownLabels.Select(label => "\n  label: " + label.Replace("\n", "\\n")));
        }
        return text;
    }
}
