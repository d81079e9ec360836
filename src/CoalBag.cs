/*
 * Follows the player and fires a projectile straight up every 2 seconds, using the player's
 * projectile stats.
 */
using UnityEngine;

public class CoalBag : MonoBehaviour {
	
	private float _shotTime = 2f;
	private float _shotCounter;
	
	private float _maxVelocity = 8f;
	private float _velocity;
	
	private Vector3 _directionToPlayer;
	private float _directionCounter;
	
	void Start () {
		_directionToPlayer = (Player.instance.transform.position - transform.position).normalized;	
	}
	
	void Update () {
		
		_directionCounter += Time.deltaTime;
		// The heading is refreshed only every 0.25 seconds, so the bag trails a moving player
		// instead of tracking it exactly.
		if (_directionCounter > 0.25f){
			_directionCounter = 0;
			_directionToPlayer = (Player.instance.transform.position - transform.position).normalized;
		}
		
		// Speed ramps toward 8 while farther than 2.5 units and falls back inside that range,
		// changing by 8 per second, so reaching full speed takes about a second.
		if (Vector3.Distance (transform.position, Player.instance.transform.position) > 2.5f){
			if (_velocity < _maxVelocity){
				_velocity += Time.deltaTime * _maxVelocity;
			}
		} else {
			if (_velocity > 0){
				_velocity -= Time.deltaTime * _maxVelocity;
			}
		}
		if (_velocity>0){
			transform.position += _directionToPlayer * _velocity * Time.deltaTime;
		}
		
		_shotCounter += Time.deltaTime;
		if (_shotCounter > _shotTime){
			_shotCounter = 0;
			ProjectileManager.instance.FireProjectile(Player.instance.projectileStats, transform.position, Vector3.up);
		}
	}
}
