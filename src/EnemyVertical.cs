/*
 * Vertical mover that stays still until its first renderer becomes visible to a camera, then
 * travels along Y at speed times directionMod every frame while alive; once started it does not
 * stop.
 */
using UnityEngine;

public class EnemyVertical : Enemy
{
	public float speed = 3f;
	public float directionMod = 1f;
	public float range = 2f;

	public float startY;
	bool move;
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

		if(!move)
		{
			// This needs at least one entry in the base Enemy's _renderers.
			if(_renderers[0].isVisible)
			{
				move = true;
			}
		}

		if(move)
		{
			Vector3 position = transform.position;
			position.y += speed * directionMod * Time.deltaTime;
			
			transform.position = position;
			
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
