/*
 * One-shot spawner: on Start it picks the highest difficulty tier, up to the RoomGenerator's
 * current difficulty, whose prefab list is non-empty, may instantiate one random enemy from it,
 * then destroys itself. Without a RoomGenerator it uses tier 0.
 */
using UnityEngine;
using System.Collections.Generic;	// Needed for lists

public class EnemySpawner : MonoBehaviour
{	
	public List<Enemy> difficulty0Prefabs;
	public List<Enemy> difficulty1Prefabs;
	public List<Enemy> difficulty2Prefabs;
	public List<Enemy> difficulty3Prefabs;
	public List<Enemy> difficulty4Prefabs;
	public float spawnChance = 1f;

	void Start()
	{
		SpawnEnemy();

		Destroy(gameObject);
	}

	void SpawnEnemy()
	{
		if(!RoomGenerator.instance)
		{
			SpawnEnemy(difficulty0Prefabs);
			return;
		}


		// Tiers are tried from the highest down, so difficulty 3 with an empty tier-3 list falls
		// back to tier 2, then 1, then 0.
		if(RoomGenerator.instance.difficulty >= 4 && difficulty4Prefabs.Count > 0)
		{
			SpawnEnemy(difficulty4Prefabs);
		}
		else if(RoomGenerator.instance.difficulty >= 3 && difficulty3Prefabs.Count > 0)
		{
			SpawnEnemy(difficulty3Prefabs);
		}
		else if(RoomGenerator.instance.difficulty >= 2 && difficulty2Prefabs.Count > 0)
		{
			SpawnEnemy(difficulty2Prefabs);
		}
		else if(RoomGenerator.instance.difficulty >= 1 && difficulty1Prefabs.Count > 0)
		{
			SpawnEnemy(difficulty1Prefabs);
		}
		else if(difficulty0Prefabs.Count >= 0)
		{
			SpawnEnemy(difficulty0Prefabs);
		}
	}
	
	void SpawnEnemy(List<Enemy> prefabList)
	{
		// A spawnChance of 0.5 spawns about half the time; an empty list spawns nothing.
		if(Random.value < spawnChance && prefabList.Count > 0)
		{
			Enemy enemyPrefab = prefabList[Random.Range(0, prefabList.Count)];
			if(!enemyPrefab) return; // fix for inspector mouse body proloem

			Enemy clone = Instantiate(enemyPrefab, this.transform.position, Quaternion.identity) as Enemy;

			// Enemies flagged detachedFromRoom stay at the scene root; the rest join the spawner's
			// parent, since the spawner itself is destroyed right after.
			if(!clone.detachedFromRoom)
			{
				clone.transform.parent = transform.parent;
			}
		}
	}
}
