/*
 * Runs an endless coroutine. While the game is running, it starts a wave and then waits for the
 * spawn interval copied from GameManager at that moment.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleSpawner : MonoBehaviour
{
    GameManager gameManager;
    public Transform[] SpawnPositions = new Transform[5];
    public Obstacle obstaclePrefab;

    float spawnCycle;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameManager.instance;

        StartCoroutine(SpawnLoop());
    }

    IEnumerator SpawnLoop()
    {
        while (true)
        {
            if(!GameManager.instance.isGameOver)
            {
                spawnCycle = gameManager.t_spawnCycle;
                SpawnObstacles();
            }

            yield return new WaitForSeconds(spawnCycle);
        }
    }

    void SpawnObstacles()
    {
        StartCoroutine(SpawnWave());
        gameManager.AddSpawnCycle();
    }

    IEnumerator SpawnWave()
    {
        // One of the five lanes is picked to stay empty, so each wave places four obstacles. A
        // random 0.05–0.8 s pause follows each lane, so a wave can still be spawning when the next
        // loop iteration begins.
        int randomNumber = Random.Range(0, 5);
        for (int i = 0; i < 5; i++)
        {
            if (i != randomNumber)
                Instantiate(obstaclePrefab, SpawnPositions[i].position, Quaternion.identity);

            yield return new WaitForSeconds(Random.Range(0.05f, 0.8f));
        }
    }
}
