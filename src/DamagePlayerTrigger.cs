/*
 * Hurts the player by a set amount each time a player-layer collider enters this trigger.
 */
using UnityEngine;

public class DamagePlayerTrigger : MonoBehaviour {
	
	public float damage = 1;
	
	void OnTriggerEnter2D (Collider2D collider) {
		if (collider.gameObject.layer == LayerConstants.Player){
			Player.instance.Hurt(damage);
		}
	}
}
