/*
 * The player character reads mouse, on-screen joystick or keyboard input each frame and moves at
 * speed, optionally drifting up with the camera's scroll. Awake registers the static instance and
 * gathers child Weapons. ImproveStat and AddWeapon keep each weapon's damage and attack speed in
 * step with the player's, and call MatchCounterToIndex with every weapon's index and the weapon
 * count. Dying stops the camera scroll and saves the scores, and OnDeath then loads the Death
 * scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnitySampleAssets.CrossPlatformInput;

public class Player : Damagable {
	public const float startingHealth = 5f;
	public static Player instance;

	public Transform weaponAnchor;
	public ProjectileStats projectileStats;
	public List<Weapon> weapons;
	public GameObject joyStick;
	public bool showJoystick;
	public bool moveWithCamera;

	[HideInInspector]
	public float damage = 1f;
	[HideInInspector]
	public float attackSpeed = 1f;
	[HideInInspector]
	public float speed = 5f;

	public Animator krampusAnimator;
	public Animator basketAnimator;
	public AudioClip[] collectSounds;

	bool _moving = false;

	float _maxMaxHealth = 10f;
	float _maxDamage = 10f;
	float _maxSpeed = 10f;
	float _maxAttackSpeed = 10f;

	protected override void Awake() {
		instance = this;
		// Health and its cap both start at 5; ImproveStat can raise the cap to at most 10.
		health = maxHealth = startingHealth;
		weapons = new List<Weapon> (GetComponentsInChildren<Weapon> ());
	}

	protected override void Start() {
		base.Start ();
	}

	protected override void UpdateAlive() {
		base.UpdateAlive();

		joyStick.SetActive(showJoystick);

		Vector3 pos = transform.position;
		// Scroll drift is added before input, so a player who gives no input keeps pace with the
		// camera.
		if (moveWithCamera) {
			pos.y += MainCamera.instance.scrollSpeed * Time.deltaTime;
		}

		Vector3 posDelta = Vector3.zero;
		Vector3 moveDirection = Vector3.zero;
		// Mouse steering works only while the joystick is hidden; a cursor within 0.2 units of the
		// player gives no movement.
		if (Input.GetMouseButton(0) && !joyStick.activeInHierarchy) {
			Vector3 targetPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			targetPos.z = 0f;
			if (Vector3.Distance(targetPos, transform.position) > 0.2f) {
				moveDirection = (targetPos - transform.position).normalized;
			}
		} else if (joyStick.activeInHierarchy) {
			float h = CrossPlatformInputManager.GetAxis ("Horizontal");
			float v = CrossPlatformInputManager.GetAxis ("Vertical");
			moveDirection = new Vector3(h, v, 0f);
		} else {
			float h = Input.GetAxis ("Horizontal");
			float v = Input.GetAxis ("Vertical");
			moveDirection = new Vector3(h, v, 0f);
		}

		if (moveDirection != Vector3.zero) {
			posDelta = moveDirection * speed * Time.deltaTime;

			// Cancels only the downward part of a step that would put the player within 10 pixels
			// of the screen bottom, so it can still slide sideways and climb back up.
			Vector3 testPos = Camera.main.WorldToScreenPoint (pos + posDelta);
			if(testPos.y < 10 && posDelta.y < 0) {
				posDelta.y = 0f;
			}

			pos += posDelta;

			// The Moving animator flag is set only when movement starts or stops, not every frame.
			if (!_moving) {
				_moving = true;
				krampusAnimator.SetBool("Moving", _moving);
			}
		} else {
			if (_moving) {
				_moving = false;
	            krampusAnimator.SetBool("Moving", _moving);
			}
        }

		pos.z = 0f;
		transform.position = pos;
	}

	public override void Die() {
		base.Die();
		MainCamera.instance.scrollSpeed = 0f;
        ScoreManager.instance.SetHighScore();
	}

	public override void OnDeath() {
		base.OnDeath();
		gameObject.SetActive(false);
		Application.LoadLevel("Death");
	}

	public void CollectBrat() {
		basketAnimator.SetTrigger("Open");
	}

	public void Heal(float amount) {
		health += amount;
		if (health > maxHealth) {
			health = maxHealth;
		}
	}

	public void ImproveStat(PlayerStat stat, float amount) {
		switch (stat) {
			case PlayerStat.Damage:
				// Each weapon's damage becomes its own damage plus amount, clamped to 0..10. The
				// damage field ends with the last weapon's value, which AddWeapon gives to new
				// weapons.
				foreach (Weapon weapon in weapons) {
					damage = Mathf.Clamp(weapon.damage + amount,0f, _maxDamage);
					weapon.damage = damage;
				}
				break;
			case PlayerStat.Health:
				// Raising the cap also refills health: a cap of 5 plus 2 sets both health and cap
				// to 7.
				health = maxHealth = Mathf.Clamp(maxHealth + amount, 0f, _maxMaxHealth);
				break;
			case PlayerStat.Speed:
				speed = Mathf.Clamp(speed + amount, 0f, _maxSpeed);
				break;
			case PlayerStat.Attack:
				attackSpeed = Mathf.Clamp(attackSpeed + amount, 0f, _maxAttackSpeed);

				// After attack speed changes, every weapon gets the new speed and
				// MatchCounterToIndex is called again with its index and the count.
				for(int i = 0; i < weapons.Count; i ++) {
					weapons[i].SetAttackSpeed(attackSpeed);
					weapons[i].MatchCounterToIndex(i, weapons.Count);
				}

				break;
		}

		PlayCollectSound ();
	}

	public void AddWeapon(Weapon weapon, Vector3 localOffset) {
		weapon.transform.parent = weaponAnchor;
		weapon.transform.localPosition = localOffset;

		// A new weapon takes the player's current damage and attack speed. Every weapon is
		// re-matched afterwards because the count has changed.
		weapon.damage = damage;
		weapon.SetAttackSpeed(attackSpeed);

		weapons.Add (weapon);

		for(int i = 0; i < weapons.Count; i ++) {
			weapons[i].MatchCounterToIndex(i, weapons.Count);
		}

		PlayCollectSound ();
	}

	public void PlayCollectSound() {
		if (audioSource && collectSounds.Length > 0) {
			audioSource.PlayOneShot (collectSounds [Random.Range (0, collectSounds.Length)]);
		}
	}
}
