/*
 * Polls the sibling Enemy each frame; when it starts dying, it may spawn one health pickup above
 * it, then disables itself so this runs once.
 */
using UnityEngine;

public class EnemyHealthDrop : MonoBehaviour
{
	public HealthPickup healthPrefab;
	public float dropChance;

	Enemy _enemy;

	void Start()
	{
		_enemy = GetComponent<Enemy>();
	}

	void Update()
	{
		if(_enemy.dying)
		{
			DropHealth();
		}
	}

	void DropHealth()
	{
		if(Player.instance.health < Player.instance.maxHealth)
		{
			if(Random.value < dropChance)
			{
				Instantiate(healthPrefab, transform.position + Vector3.up*0.5f, Quaternion.identity);
			}
		}

		enabled = false;
	}
}
