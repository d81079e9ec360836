/*
 * Snowman that waits delay seconds after spawning, then moves vertically at speed times
 * directionMod every frame. It keeps the inherited aimed snowball fire, which speeds up while it
 * moves.
 */
using UnityEngine;

public class EnemyThrowVertical : EnemySnowMan
{
	public float speed = 3f;
	public float directionMod = 1f;
	public float range = 2f;
	public float delay = 2f;

	public float startY;
	bool startMovement;
	float timeCount;
	float _collisionChangeCounter;

	protected override void Start()
	{
		base.Start();

		startY = transform.position.y;
	}
	
	protected override void UpdateAlive()
	{
		base.UpdateAlive();
		
		if(dead || dying) return;
		
		if(_collisionChangeCounter > 0f)
		{
			_collisionChangeCounter -= Time.deltaTime;
		}

		timeCount += Time.deltaTime;

		if(timeCount > delay)
		{
			startMovement = true;
		}

		if(startMovement)
		{
			Vector3 position = transform.position;
			// Subtracting means a positive directionMod moves the enemy down.
			position.y -= speed * directionMod * Time.deltaTime;
			
			transform.position = position;

			// Each moving frame cuts the fire interval by 0.2%, so from 2 seconds it falls to
			// about 1.1 seconds after 300 frames.
			_fireTime -= _fireTime / 500;
		}

	}
	
	protected override void OnCollisionEnter2D(Collision2D coll)
	{
		
		if(_collisionChangeCounter <= 0f)
		{
			directionMod *= 1f;
			transform.localScale = new Vector3(directionMod, transform.localScale.y, transform.localScale.z);
		}
	}
}
