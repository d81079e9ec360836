/*
 * At Start, either spawns one random collectible from powerUpPrefabs at its own position, parented
 * to its own parent, or destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerUpSpawner : MonoBehaviour {
	public List<Collectible> powerUpPrefabs;
	public float spawnChance = 1f;


	void Start() {
		SpawnPowerUp ();
	}

	void SpawnPowerUp() {
		// Random.value can equal 1, so the default chance of 1 spawns almost every time.
		if (Random.value < spawnChance) {
			Collectible powerUpPrefab = powerUpPrefabs [Random.Range (0, powerUpPrefabs.Count)];
			Collectible powerUp = Instantiate (powerUpPrefab, transform.position, Quaternion.identity) as Collectible;
			powerUp.transform.parent = transform.parent;
		} else {
			Destroy(this.gameObject);
		}
	}
}
