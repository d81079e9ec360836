/*
 * Horizontal patrol enemy that also drifts up at the camera's scroll speed to hold its place on
 * screen. Each collision reverses it and cycles its difficulty: speed and size grow until speed
 * passes 8, then shrink until speed is 3 or less, then grow again.
 */
using UnityEngine;

public class EnemyThrowHorizontal : Enemy
{
	public float speed = 3f;
	public float directionMod = 1f;
	public float range = 100f;

	public float startX;
	float _collisionChangeCounter;
	float _modScale = 1f;

	bool _harder = true;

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
		position.y += MainCamera.instance.scrollSpeed * Time.deltaTime;
		
		transform.position = position;
		
		if(startX-position.x > range && directionMod < 0)
		{
			directionMod = 1;
		}
		else if(startX-position.x < -range && directionMod > 0)
		{
			directionMod = -1;
		}
		
		if(transform.localScale.x != directionMod)
		{
			transform.localScale = new Vector3(directionMod, transform.localScale.y, transform.localScale.z);
		}
	}
	
	protected override void OnCollisionEnter2D(Collision2D coll)
	{
		base.OnCollisionEnter2D(coll);

		if(_collisionChangeCounter <= 0f)
		{
			directionMod *= -1f;
			// The scale uses _modScale from before this hit's change, so each size step shows at
			// the next collision.
			transform.localScale = new Vector3(directionMod*_modScale, _modScale, _modScale);

			if(_harder)
			{
				// Each growing hit multiplies speed by 1.125; from 3 it takes nine hits (about
				// 8.66) to exceed 8.
				speed += speed/8f;
				_modScale += 0.05f;

				if(speed > 8)
				{
					_harder = false;
				}
			}
			else
			{
				// Each shrinking hit multiplies speed by 0.75, e.g. 8.66, 6.49, 4.87, 3.65, 2.74,
				// so four hits before growth resumes.
				speed -= speed/4f;
				_modScale -= 0.1f;
				
				if(speed <= 3f)
				{
					_harder = true;
				}

			}
		}
	}
}
