/*
 * Body piece of the worm that passes any damage it takes to its SnowWorm, which it finds in a
 * parent if none is assigned. On BlowUp it hides its sprite and any extra renderers and shows its
 * child explosion animation.
 */
using UnityEngine;

public class SnowWormSegment : Damagable
{
	public SnowWorm snowWorm;
	SpriteRenderer _snowBody;

	Animator _explosion;

	public SpriteRenderer[] additionalRenderersToDisable;

	protected override void Start()
	{
		if(!snowWorm)
		{
			snowWorm = GetComponentInParent<SnowWorm>();
		}

		_snowBody = GetComponent<SpriteRenderer>();
		_explosion = GetComponentInChildren<Animator>();
		// The explosion object stays hidden until BlowUp reactivates it, so its animation plays
		// only at that point.
		_explosion.gameObject.SetActive(false);
	}

	public override bool Hurt (float damage)
	{
		return(snowWorm.Hurt(damage));
	}

	public void BlowUp()
	{
		_snowBody.enabled = false;
		_explosion.gameObject.SetActive(true);

		foreach (SpriteRenderer renderer in additionalRenderersToDisable) {
			renderer.enabled = false;
		}
	}
}
