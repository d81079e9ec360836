/*
 * A hittable piece of the boss that forwards all damage to the boss, so hits on the head or the
 * hands lower the shared health.
 */
using UnityEngine;

public class SantaPart : Damagable {
	
	public EnemySanta santa;
	public Animator animator;
	
	protected override void Start (){
		if (!santa){
			santa = GetComponentInParent<EnemySanta>();	
			animator = GetComponentInChildren<Animator>();
		}
	}
	
	public override bool Hurt (float damage){
		return santa.Hurt(damage);
	}
}
