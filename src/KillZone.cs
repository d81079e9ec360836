/*
 * Trigger that kills the player on entry and destroys entering enemies unless they are flagged to
 * ignore kill zones; other layers are ignored.
 */
using UnityEngine;

public class KillZone : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.gameObject.layer == LayerConstants.Player)
		{
			Player.instance.Die();
		}
		else if(collider.gameObject.layer == LayerConstants.Enemy)
		{
			Enemy enemy = collider.gameObject.GetComponent<Enemy>();
			if(enemy != null && enemy.ignoreKillZone == false)
			{
				Destroy(enemy.gameObject);
			}
		}
	}
}
