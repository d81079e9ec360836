/*
 * Patrols an enemy left and right around its spawn X and flips the sprite by setting localScale.x
 * to the direction sign. Movement runs in UpdateAlive after the base Enemy logic, and a collision
 * also reverses direction.
 */
using UnityEngine;

public class EnemyHorizontal : Enemy
{
	public float speed = 3f;
	public float directionMod = -1f;
	public float range = 2f;

	public float startX;
	float _collisionChangeCounter;

	protected override void Start()
	{
		base.Start();

		startX = transform.position.x;
	}

	protected override void UpdateAlive()
	{
		base.UpdateAlive();

		if(dead || dying) return;

		if(_collisionChangeCounter > 0f)
		{
			_collisionChangeCounter -= Time.deltaTime;
		}

		Vector3 position = transform.position;
		position.x += speed * directionMod * Time.deltaTime;
		
		transform.position = position;

		// startX minus x is positive when the enemy is left of its start; with range 2, moving
		// left past startX-2 turns it right.
		if(startX-position.x > range && directionMod < 0)
		{
			directionMod = 1;
		}
		else if(startX-position.x < -range && directionMod > 0)
		{
			directionMod = -1;
		}

		// The x scale is set to exactly plus or minus one, replacing any other x scale the prefab
		// had.
		if(transform.localScale.x != directionMod)
		{
			transform.localScale = new Vector3(directionMod, transform.localScale.y, transform.localScale.z);
		}
	}

	protected override void OnCollisionEnter2D(Collision2D coll)
	{
		if(dead || dying) return;

		if(_collisionChangeCounter <= 0f)
		{
			directionMod *= -1f;
			transform.localScale = new Vector3(directionMod, transform.localScale.y, transform.localScale.z);
		}
	}
}
