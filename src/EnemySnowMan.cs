/*
 * Stationary enemy that fires a snowball at the player each time its counter passes _fireTime, two
 * seconds by default; EnemyThrowVertical shortens _fireTime while it moves.
 */
using UnityEngine;

public class EnemySnowMan : Enemy
{
	float _fireCounter;
	protected float _fireTime = 2f;

	ProjectileStats snowballStats = new ProjectileStats();

	protected override void Start()
	{
		base.Start();

		snowballStats.team = Team.Enemy;
		snowballStats.type = ProjectileType.Snowball;
		snowballStats.speed = 3f;
	}

	protected override void UpdateAlive()
	{
		base.UpdateAlive();

		if(dead || dying) return;

		// The direction is computed every frame but used only on frames that fire.
		Vector3 direction = (Player.instance.transform.position-transform.position).normalized;

		_fireCounter += Time.deltaTime;
		if(_fireCounter > _fireTime)
		{
			_fireCounter = 0f;

			ProjectileManager.instance.FireProjectile(snowballStats, transform.position, direction);
		}
	}
}
