/*
 * Spawns a random prefab from platformPrefab at a random spot five units up, first after spawnTime
 * seconds and then every spawnDelay seconds.
 */
using UnityEngine;

public class Spawn_Platforms : MonoBehaviour
{
    public GameObject[] platformPrefab;
    public bool stopSpawning;
    public int spawnTime;
    public int spawnDelay;
    
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("SpawnObject", spawnTime, spawnDelay);
    }

    public void SpawnObject()
    {
        int number = Random.Range(0, platformPrefab.Length);
        // Integer Random.Range excludes its maximum, so x and z fall in -10 to 9.
        Vector3 spawnPosition = new Vector3(Random.Range(-10, 10), 5, Random.Range(-10, 10));

        Instantiate(platformPrefab[number], spawnPosition, transform.rotation);

        // The flag is checked only after spawning, so one more object appears after it is set.
        if (stopSpawning)
        {
            CancelInvoke("SpawnObject");
        }
    }

}
