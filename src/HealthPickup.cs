/*
 * Collectible that heals the player by one point, plays an optional sound, hides its sprite and
 * flags itself collected.
 */
using UnityEngine;

public class HealthPickup : Collectible
{
	public override void OnCollect()
	{
		Player.instance.Heal(1f);

		if(audioSource && collectAudio)
		{
			audioSource.PlayOneShot(collectAudio);
		}

		if(_spriteRenderer)
		{
			_spriteRenderer.enabled = false;
		}

		_collectCounter = 0;
		_collected = true;
	}
}
