/*
 * One-shot spawner: on Start it may instantiate one random prefab from its list under its own
 * parent, then destroys itself. A null list entry is logged with the room name and skipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenericSpawner : MonoBehaviour
{	
	public List<GameObject> prefabs;
	public float spawnChance = 1f;
	
	void Start()
	{
		Spawn();
		
		Destroy(gameObject);
	}

	void Spawn()
	{
		if(Random.value < spawnChance)
		{
			GameObject prefab = prefabs[Random.Range(0, prefabs.Count)];
			if(prefab == null)
			{
				Debug.Log("GenericSpawner in room " + RoomGenerator.instance.lastRoomSpawnedName + " has null prefab");
				return; // fix for inspector mouse body proloem
			}

			GameObject clone = Instantiate(prefab, this.transform.position, Quaternion.identity) as GameObject;
			clone.transform.parent = transform.parent;
		}
	}
}
