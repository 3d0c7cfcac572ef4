/*
 * Runs numbered enemy waves from parallel inspector arrays, then one boss spawn. Start packs each
 * wave into a row of waves and loads wave 0. Update then spawns enemies one at a time while the
 * wave's limits allow. Kills reported through EnemyController.OnEnemyKilled lower the remaining
 * and on-screen counts, and when both reach zero a respite timer loads the next wave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaveManager : MonoBehaviour
{
    public int maxEnemiesOnScreen;
    private int enemiesOnScreen;

    public int totalEnemyCount;
    private int numberOfWaves;

    public float waitTimeSeconds;
    private bool isRespite = false;

    public float spawnDistance;
    public Transform spawnAreaTarget;

    public GameObject enemyToSpawn1;
    public GameObject enemyToSpawn2;
    public GameObject enemyToSpawn3;

    public GameObject player;

    public float[] waveEnemyAmount;
    public float[] waveSpawnRate;

    public float[] waveSkeletonChance;
    public float[] waveBirdChance;

    private bool canSpawnEnemy = true;

    private float[][] waves;
    public int currentWaveIndex;
    public float currentWaveEnemies;
    private float currentWaveSpawnRate;
    private float currentWaveSkeletonChance;
    private float currentWaveBirdChance;
    private bool bossWave = false;

    public GameObject boss;
    private bool bosshasspawned = false;

    void Start()
    {
        // Only these two lengths are compared; PopulateWaves reads the chance arrays by the same
        // index, so they need as many entries.
        if (waveSpawnRate.Length == waveEnemyAmount.Length)
        {
            numberOfWaves = waveEnemyAmount.Length;

            waves = new float[numberOfWaves][];

            PopulateWaves();

            ChangeWave(0);
        }
        else
        {
            print("waveEnemyAmount and waveSpawnRate have different lengths");
        }

        EnemyController.OnEnemyKilled += EnemyKilled;
    }

    void SpawnEnemy()
    {
        GameObject enemyJustSpawned = null;

        // Birds are checked first, so the skeleton chance is cumulative: with bird 20 and skeleton
        // 50, a roll of 0.1 spawns a bird, 0.3 a skeleton and 0.7 the basic enemy.
        float randomNumber = Random.Range(0.0f, 1f);
        if (randomNumber <= currentWaveBirdChance / 100f)
        {
            enemyJustSpawned = enemyToSpawn3;
            GameObject enemy = Instantiate(enemyToSpawn3, DecideEnemySpawnPosition(), transform.rotation);
            BirdScript script = enemy.GetComponent<BirdScript>();
            script.player = player;
        }
        else if (randomNumber <= currentWaveSkeletonChance / 100f)
        {
            enemyJustSpawned = enemyToSpawn2;
            GameObject enemy = Instantiate(enemyToSpawn2, DecideEnemySpawnPosition(), transform.rotation);
            SkeletonScript script = enemy.GetComponent<SkeletonScript>();
            script.player = player;
        }
        else
        {
            enemyJustSpawned = enemyToSpawn1;
            GameObject enemy = Instantiate(enemyToSpawn1, DecideEnemySpawnPosition(), transform.rotation);
            BasicEnemyController script = enemy.GetComponent<BasicEnemyController>();
            script.player = player;
        }

        // totalEnemyCount counts this wave's spawns against its enemy amount and is reset only by
        // the respite timer.
        enemiesOnScreen++;
        totalEnemyCount++;

        StartCoroutine("EnemySpawnDelayTimer");
    }

    IEnumerator EnemySpawnDelayTimer()
    {
        // Spawn rate is per second: a rate of 2 reopens spawning after 0.5 seconds.
        yield return new WaitForSeconds(1 / currentWaveSpawnRate);
        canSpawnEnemy = true;
    }

    void Update()
    {
        if (!bossWave)
        {
            // Start respite delay
            if (currentWaveEnemies <= 0 && enemiesOnScreen <= 0 && !isRespite)
            {
                // The flag set next keeps later frames from starting a second timer while this one
                // waits.
                StartCoroutine("StartRespiteTimer", currentWaveIndex + 1);
                isRespite = true;
            }
            
            // Spawn new enemy
            if (!isRespite && canSpawnEnemy)
            {
                // Spawns only below the on-screen cap, below the wave's spawn total, and while
                // some of the wave is still unkilled.
                if (enemiesOnScreen < maxEnemiesOnScreen && totalEnemyCount < waves[currentWaveIndex][0] && currentWaveEnemies > 0)
                {
                    SpawnEnemy();
                    canSpawnEnemy = false;
                }
            }
        }
        else if (!bosshasspawned)
        {
			print("BOSSWAVE"); 
            Instantiate(boss, new Vector3(0, 0, 0), transform.rotation);
            bosshasspawned = true;
        }
    }

    void ChangeWave(int index)
    {
        if (index < waves.Length)
        {
            currentWaveIndex = index;
            currentWaveEnemies = waves[currentWaveIndex][0];
            currentWaveSpawnRate = waves[currentWaveIndex][1];
            currentWaveSkeletonChance = waves[currentWaveIndex][2];
            currentWaveBirdChance = waves[currentWaveIndex][3];
        }
        else
        {
            // Any index past the last wave starts the boss wave; Update then no longer reads
            // waves, so this index is never used on it.
            bossWave = true;
            currentWaveIndex = 8054;
            currentWaveEnemies = 8055;
        }
    }

    void PopulateWaves()
    {
        for (int i = 0; i < waves.Length; i++)
        {
            // Row layout read by ChangeWave: 0 enemy amount, 1 spawn rate, 2 skeleton chance, 3
            // bird chance.
            waves[i] = new float[4];
            waves[i][0] = waveEnemyAmount[i];
            waves[i][1] = waveSpawnRate[i];
            waves[i][2] = waveSkeletonChance[i];
            waves[i][3] = waveBirdChance[i];
        }
    }

    IEnumerator StartRespiteTimer(int nextIndex)
    {
        print("Respite");
        yield return new WaitForSeconds(waitTimeSeconds);
        totalEnemyCount = 0;
        // Shown 1-based: nextIndex 1 prints Wave 2.
        print("Wave " + (nextIndex + 1));
        ChangeWave(nextIndex);
        isRespite = false;
    }

    void EnemyKilled()
    {
        currentWaveEnemies--;
        enemiesOnScreen--;
    }

    Vector2 DecideEnemySpawnPosition()
    {
        // Normalizing keeps only the random direction, so the point lies exactly spawnDistance
        // from the target.
        Vector2 tempSpawnPosition = new Vector2(spawnAreaTarget.position.x, spawnAreaTarget.position.y) + (Random.insideUnitCircle.normalized * spawnDistance);

        // Bounds are a rectangle centred on the origin; a point on or past an edge is rejected and
        // a new direction is tried by recursing.
        if (tempSpawnPosition.x < GameManager.LEVELWIDTH / 2 && tempSpawnPosition.x > -GameManager.LEVELWIDTH / 2
            && tempSpawnPosition.y < GameManager.LEVELHEIGHT / 2 && tempSpawnPosition.y > -GameManager.LEVELHEIGHT / 2)
        {
            return tempSpawnPosition;
        }

        return DecideEnemySpawnPosition();
    }
}
