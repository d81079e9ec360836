/*
 * Swaps its intact sprite for a broken one and turns off its collider when an enemy-layer body
 * hits it or Die is called.
 */
using UnityEngine;

public class Breakable : Damagable {

	public SpriteRenderer normal;
	public SpriteRenderer broken;
	
	protected virtual void OnCollisionEnter2D(Collision2D coll){
		if (coll.collider.gameObject.layer == LayerConstants.Enemy){
			Die();	
		}
	}
	
	public override void Die (){
		base.OnDeath ();
		
		collider2D.enabled = false;
		normal.gameObject.SetActive (false);
		broken.gameObject.SetActive (true);
	}
}
