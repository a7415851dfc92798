using System.Collections;
using UnityEngine;

/// <summary>
/// Sends waves of enemies from spawnpoint, one wave every timebetweenwaves seconds. waveshow is the
/// current wave; each wave has one more enemy than the last.
/// </summary>
public class wavespawner3 : MonoBehaviour {

    public static int waveshow; // current wave
    public GameObject[] enemies; // enemy prefabs, one picked at random for each spawn
    public Transform spawnpoint;
    public float timebetweenwaves;
    public float timebetweenenemies;
    public int enemiesperwave; // enemies in the first wave
    public float countdown; // time to the next wave

	// Use this for initialization
	void Start () {
        waveshow = 0;
        countdown = timebetweenwaves;
	}

	// Update is called once per frame
	void Update () {
        countdown -= Time.deltaTime;
        if (countdown <= 0) {
            countdown = timebetweenwaves;
            StartCoroutine(SpawnWave());
        }
	}

    IEnumerator SpawnWave() {
        waveshow++;
        for (int i = 0; i < enemiesperwave + waveshow - 1; i++) {
            Instantiate(enemies[Random.Range(0, enemies.Length)], spawnpoint.position, spawnpoint.rotation);
            yield return new WaitForSeconds(timebetweenenemies);
        }
    }
}
