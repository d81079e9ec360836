/*
 * Base for hostile damageable objects. While alive it hurts the player on trigger contact. On Die
 * it plays its death animation and disables its own colliders and any child snowball shooters, so
 * the dying body stops hitting and firing. On OnDeath it awards its score and removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : Damagable {
	
	// This specifies whether or not I want this enemy to NOT follow our scrolling start transition
	public bool detachedFromRoom;

	public bool ignoreKillZone;
	
	public Animator animator;

	public float damage = 1;
	public int scoreValue = 10;
	
	protected override void Start (){
		base.Start ();
		// Unparenting at start keeps this enemy in place when its parent room moves.
		if (transform.parent != null){
			if (detachedFromRoom){
				transform.parent = null;	
			}
		}
		
		if (!animator){
			animator = GetComponentInChildren<Animator>();
		}
	}
	
	public override void Die (){
		base.Die();
		if (animator){
			animator.SetTrigger ("Die");
		}
		
		Collider2D[] cols = GetComponents<Collider2D>();
		foreach(Collider2D col in cols){
			col.enabled = false;	
		}
		
		SnowBallShooter[] shooters = GetComponentsInChildren<SnowBallShooter>();
		foreach(SnowBallShooter shooter in shooters){
			shooter.enabled = false;	
		}
	}
	
	public override void OnDeath (){
		base.OnDeath();
        ScoreManager.instance.AddPoints(scoreValue);
		Destroy (gameObject);
	}
	
	protected virtual void OnTriggerEnter2D(Collider2D collider) {
		// The dying and dead checks keep an enemy that is still playing its death animation from
		// dealing damage.
		if (collider.gameObject.layer == LayerConstants.Player && !dying && !dead){
			Player.instance.Hurt(damage);
		}
	}
	
	/// <summary>
	/// Left empty so subclasses can override collision handling.
	/// </summary>
	protected virtual void OnCollisionEnter2D(Collision2D coll){
	}
}
