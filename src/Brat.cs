/*
 * A damageable critter that picks one of two idle animations at random and backs away from the
 * player when close. On death it adds to the score and the multiplier, then is removed and counted
 * as collected by the player.
 */
using UnityEngine;

public class Brat : Damagable {

	public Animator animator;
	
	public bool moving;

	protected override void Start () {
		base.Start();
		animator = GetComponentInChildren<Animator>();	
	
		if (Random.value > 0.5f){
			animator.Play ("Default1");
		} else {
			animator.Play ("Default2");	
		}
	}

	public override void Die(){
        base.Die();

        ScoreManager.instance.mod += 0.1f;
        ScoreManager.instance.AddPoints(10);
		animator.SetTrigger("Die");
	}
	
	public override void OnDeath(){
		base.OnDeath ();
		Destroy (gameObject);
		Player.instance.CollectBrat();
	}
	
	protected override void UpdateAlive(){
		base.UpdateAlive();
		// Within 4 units it moves straight away from the player at half the player's speed; the
		// Moving parameter is sent only when the state flips.
		if (Vector3.Distance(transform.position, Player.instance.transform.position) < 4){
			Vector3 directionToPlayer = (transform.position - Player.instance.transform.position).normalized;
			transform.position += directionToPlayer * Player.instance.speed * Time.deltaTime * 0.5f;
			if (!moving){
				moving = true;
				animator.SetBool ("Moving", moving);
			}
		} else {
			if (moving){
				moving = false;
				animator.SetBool ("Moving", moving);	
			}
		}
	}
}
