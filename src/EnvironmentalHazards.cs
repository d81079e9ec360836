/*
 * Damaging area that flickers its sprite between white and a pale blue tint every 0.1 seconds and
 * hurts the player while the player's collider stays in its trigger.
 */
using UnityEngine;

public class EnvironmentalHazards : MonoBehaviour
{
	public SpriteRenderer spriteRenderer;
	public float damage = 1f;

	Color _tint = new Color(.9f, .9f, 1f);
	float _flashCounter;
	bool _isTint;

	void Start()
	{
		if(!spriteRenderer)
		{
			spriteRenderer = GetComponent<SpriteRenderer>();
		}
	}

	void Update()
	{
		_flashCounter += Time.deltaTime;
		if(_flashCounter > 0.1f)
		{
			_flashCounter = 0f;
			
			if(_isTint)
			{
				spriteRenderer.color = Color.white;
				_isTint = false;
			}
			else
			{
				spriteRenderer.color =_tint;
				_isTint = true;
			}
		}
	}

	void OnTriggerStay2D(Collider2D collider)
	{
		// Damage is requested on every stay callback, not only on entry.
		if(collider.gameObject.layer == LayerConstants.Player)
		{
			Player.instance.Hurt(damage);
		}
	}


}
