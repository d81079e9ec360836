/*
 * Follows the player, accelerating while farther than 2.5 units and braking when closer, with its
 * heading refreshed every quarter second. Every four seconds it fires an upward homing shot built
 * from the player's projectile stats.
 */
using UnityEngine;

public class HomingCoalBag : MonoBehaviour
{
	float _maxVelocity = 8f;
	float _shotCounter;
	float _shotTime = 4;

	float _velocity;
	Vector3 _directionToPlayer;
	float _directionCounter;


	void Start()
	{
		_directionToPlayer = (Player.instance.transform.position-transform.position).normalized;
	}

	void Update()
	{
		_directionCounter += Time.deltaTime;
		if(_directionCounter > 0.25f)
		{
			_directionCounter = 0f;
			_directionToPlayer = (Player.instance.transform.position-transform.position).normalized;
		}

		// Acceleration is 8 units per second squared, so from rest it reaches full speed in about
		// one second.
		if(Vector3.Distance(transform.position, Player.instance.transform.position) > 2.5f)
		{
			if(_velocity < _maxVelocity)
			{
				_velocity += (Time.deltaTime * _maxVelocity);
			}
		}
		else
		{
			if(_velocity > 0)
			{
				_velocity -= (Time.deltaTime * _maxVelocity);
			}
		}

		// Braking can leave a small negative velocity; it is ignored here rather than moving the
		// bag backward.
		if(_velocity > 0)
		{
			transform.position += (_directionToPlayer * _velocity) * Time.deltaTime;
		}

		_shotCounter += Time.deltaTime;
		if(_shotCounter > _shotTime)
		{
			_shotCounter = 0f;
			
			// The shot gets its own copy of the player's ProjectileStats with homing set, so the
			// player's stats stay non-homing.
			ProjectileStats stats = Player.instance.projectileStats.Copy();
			stats.homing = true;
			ProjectileManager.instance.FireProjectile(stats, transform.position, Vector3.up);
		}
	}
}
