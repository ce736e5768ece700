/*
 * SpawnEnemies is a coroutine that instantiates the given number of Bug_prefab enemies one at a
 * time, pausing between spawns. A value of zero or less spawns nothing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BossEnemies : MonoBehaviour
{
    public GameObject[] spawnPoints = null;
    private int randomSpawnPoint = 0;
    private int spawnDelay = 0;
    
    public IEnumerator SpawnEnemies(int value)
    {
        for(int i = 0; i < value; i++)
        {
            // The integer Random.Range excludes its maximum, so only indices 0 and 1 are used, and
            // spawnPoints needs at least two entries.
            randomSpawnPoint = Random.Range(0,2);
            // The float result is truncated, so the delay is 0, 1 or 2 seconds, and 3 only at the
            // exact maximum.
            spawnDelay = (int)Random.Range(0.5f,3);
            
            Instantiate(Resources.Load("_Prefabs/Bug_prefab"), spawnPoints[randomSpawnPoint].transform.position, Quaternion.identity);

            yield return new WaitForSeconds(spawnDelay);
        }
    }

    public void Main(){}
}
