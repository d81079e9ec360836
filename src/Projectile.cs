/*
 * A pooled projectile. Fire sets its stats, origin, direction, sprite, layer and collider size,
 * then activates it. Update moves it, steering toward a target when homing, and deactivates it
 * when its life span ends or it passes the top of the camera view. A hit also deactivates it,
 * which lets ProjectileManager reuse it.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {
	SpriteRenderer _spriteRenderer;
	ProjectileStats _stats;
	Vector3 _direction;
	CircleCollider2D _circleCollider;
	float _lifeSpanCounter;
	Damagable _closestEnemy;

	void Awake() {
		_spriteRenderer = GetComponent<SpriteRenderer> ();
		_spriteRenderer.sortingOrder = 5;

		_circleCollider = GetComponent<CircleCollider2D> ();
		// Starting inactive means Update and OnTriggerEnter2D never run before Fire has set
		// _stats.
		gameObject.SetActive (false);
	}

	void Update() {
		if (_stats.homing) {
			// Enemy homing shots chase the player. Other homing shots chase the target chosen in
			// Fire and keep their last heading once that target is gone.
			if (_stats.team == Team.Enemy) {
				if (Player.instance) {
					_direction = (Player.instance.transform.position - transform.position).normalized;
				}
			} else {
				if (_closestEnemy) {
					_direction = (_closestEnemy.transform.position - transform.position).normalized;
				}
			}

			transform.rotation = Quaternion.FromToRotation(Vector3.right, _direction);
		}
		transform.position += _direction * _stats.speed * Time.deltaTime;
		if (_lifeSpanCounter < _stats.lifeSpan) {
			_lifeSpanCounter += Time.deltaTime;
		} else {
			gameObject.SetActive(false);
		}

		// Deactivates once above the camera's y plus orthographicSize, the top edge of the
		// orthographic view; no other edge is checked.
		if(transform.position.y > Camera.main.transform.position.y + Camera.main.orthographicSize) {
			gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter2D(Collider2D collider) {
		if (_stats.team == Team.Enemy) {
			if (collider.gameObject.layer == LayerConstants.Player) {
				Player.instance.Hurt (_stats.damage);
				gameObject.SetActive (false);
			}
		} else if (_stats.team == Team.Player) {
			// Player shots hurt only objects on the enemy, brat or breakable layers that carry a
			// Damagable; they pass through everything else.
			if (collider.gameObject.layer == LayerConstants.Enemy || collider.gameObject.layer == LayerConstants.Brat || collider.gameObject.layer == LayerConstants.Breakable) {
				Damagable damagable = collider.GetComponent<Damagable> ();
				if (damagable) {
					damagable.Hurt (_stats.damage);
					gameObject.SetActive (false);
				}
			}
		}
	}

	public void Fire(ProjectileStats stats, Vector3 origin, Vector3 direction) {
		transform.position = origin;
		_stats = stats;
		_direction = direction;
		_lifeSpanCounter = 0f;

		if (_stats.homing) {
			// The homing target is the nearest Enemy or Brat by squared distance, which ranks
			// targets the same way plain distance would.
			float closestDistance = float.PositiveInfinity;
			foreach(Enemy enemy in FindObjectsOfType<Enemy>()) {
				float distance = (enemy.transform.position - transform.position).sqrMagnitude;
				if (distance < closestDistance) {
					closestDistance = distance;
					_closestEnemy = enemy;
				}
			}

			foreach(Brat brat in FindObjectsOfType<Brat>()) {
				float distance = (brat.transform.position - transform.position).sqrMagnitude;
				if (distance < closestDistance) {
					closestDistance = distance;
					_closestEnemy = brat;
				}
			}
		}

		switch(_stats.type) {
			case ProjectileType.Coal:
				_spriteRenderer.sprite = ProjectileManager.instance.coalSprite;
				gameObject.layer = 0;
				break;
			case ProjectileType.Snowball:
				_spriteRenderer.sprite = ProjectileManager.instance.snowSprite;
				gameObject.layer = LayerConstants.Snowball;
				break;
			case ProjectileType.NoseDart:
				_spriteRenderer.sprite = ProjectileManager.instance.dartSprite;
				gameObject.layer = LayerConstants.Snowball;
				break;
			case ProjectileType.SmallIceSpike:
				_spriteRenderer.sprite = ProjectileManager.instance.smallIceSpike;
				gameObject.layer = LayerConstants.Snowball;
				break;
			case ProjectileType.LargeIceSpike:
				_spriteRenderer.sprite = ProjectileManager.instance.largeIceSpike;
				gameObject.layer = LayerConstants.Snowball;
				break;
		}

		_spriteRenderer.sortingLayerID = stats.sortingLayer;

		// The collider radius is the sprite's half-width times the x scale; for example, an extent
		// of 0.25 at scale 2 gives 0.5.
		_circleCollider.radius = _spriteRenderer.sprite.bounds.extents.x * transform.localScale.x;

		transform.rotation = Quaternion.FromToRotation(Vector3.right, _direction);
		gameObject.SetActive (true);
	}

	public void Die() {
		gameObject.SetActive(false);
	}
}
