/*
 * Drives the boss fight. While alive, the head sweeps from side to side and now and then stops to
 * spit out a snowman. The two hands take turns: one reaches for the player while the other returns
 * to its start. Damage arrives directly or is forwarded from the head and hand parts. Falling
 * below about two thirds and then one third of the starting health tints the boss, speeds up its
 * attacks and activates its shooters. The boss registers with the health bar on start and loads
 * the Win scene when its death finishes.
 */
using UnityEngine;

public class EnemySanta : Enemy {
	
	public Enemy[] enemies;
	public Transform enemySpawnPoint;
	public AudioClip attackSound;
	
	public SantaPart head;
	public SantaPart leftHand;
	public SantaPart rightHand;
	
	public GameObject shooters;

	private bool _attackLeftHand = true;
	
	private float _handCounter;
	private float _handSpeed = 1.5f;
	private float _switchHandTime = 3f;
	
	private Vector3 _leftStart;
	private Vector3 _rightStart;
	
	private float _headStartX;
	private float _headSpeed = 3f;
	private float _headDirectionMod = -1f;
	private float _headRange = 0.75f;
	
	private float _mouthCounter;
	private float _mouthTime = 6;
	
	private bool _spawning;
	private float _spawnCounter;
	
	private bool _needSpawnSnowMan;
	
	private Enemy _snowMan;

	private float _spawnStartTime = 0.2f;
	private float _spawnStartEndTime = 2f;
	
	private bool _harder;
	private bool _hardest;
	private float _startingHealth;
	
	protected override void Awake(){
		base.Awake ();	
	}
	
	protected override void Start (){
		base.Start ();
		_headStartX = head.transform.localPosition.x;
		_leftStart = leftHand.transform.position;
		_rightStart = rightHand.transform.position;
		
		// Phase thresholds are fractions of the health at start, not of max health.
		_startingHealth = health;
		
		shooters.SetActive(false);
		BossHealth.instance.SetBoss(this);
	}
	
	protected override void UpdateAlive(){
		base.UpdateAlive();
		
		if (dead || dying){
			return;
		}
		
		// Update head
		UpdateHead();
		
		_handCounter += Time.deltaTime;
		// The attacking hand switches every 3 seconds at first, then every 4.5 and then every 6.75
		// in later phases.
		if (_handCounter > _switchHandTime){
			_attackLeftHand = !_attackLeftHand;
			_handCounter = 0;
		}
		if (_attackLeftHand){
			Vector3 directionToLeftHandTarget = (Player.instance.transform.position - leftHand.transform.position).normalized;
			leftHand.transform.position += directionToLeftHandTarget * _handSpeed * Time.deltaTime;
			Vector3 directionToRightHandTarget = (_rightStart - rightHand.transform.position).normalized;
			rightHand.transform.position += directionToRightHandTarget * _handSpeed * Time.deltaTime;
		} else {
			Vector3 directionToRightHandTarget = (Player.instance.transform.position - rightHand.transform.position).normalized;
			rightHand.transform.position += directionToRightHandTarget * _handSpeed * Time.deltaTime;
			Vector3 directionToLeftHandTarget = (_leftStart - leftHand.transform.position).normalized;
			leftHand.transform.position += directionToLeftHandTarget * _handSpeed * Time.deltaTime;
		}
	}
	
	// Handles Head movement and also spawning snowmen
	public void UpdateHead(){
		// While spawning, the head stops sweeping and the mouth timer is paused, so the next spawn
		// is timed from the end of this one.
		if (_spawning){
			
			_spawnCounter += Time.deltaTime;
			
			// A spawn lasts 2 seconds. The snowman appears after 0.2 seconds and then slides down
			// at a speed that grows with elapsed time, reaching about 5.5 per second before it is
			// released.
			if (_spawnCounter > _spawnStartTime && _needSpawnSnowMan){
				_needSpawnSnowMan = false;	
				SpawnSnowMan();
			}
			
			if (_snowMan){
				_snowMan.transform.position += Vector3.down * _spawnCounter * Time.deltaTime * 2.75f;
			}
			if (_spawnCounter > _spawnStartEndTime){
				_snowMan = null;	
				_spawning = false;
			}
			
		} else {
			Vector3 position = head.transform.localPosition;
			position.x += _headSpeed * _headDirectionMod * Time.deltaTime;
			head.transform.localPosition = position;
			
			// The head moves at 3 units per second and turns around once it is more than 0.75 from
			// its start on either side, so a full sweep out and back takes about a second.
			if (_headStartX - position.x > _headRange && _headDirectionMod < 0){
				_headDirectionMod = 1;	
			} else if (_headStartX - position.x < -_headRange && _headDirectionMod > 0){
				_headDirectionMod = -1;	
			}
			
			_mouthCounter += Time.deltaTime;
			// After 6 seconds of sweeping (3, then 1.5 in later phases), the head plays its attack
			// animation and begins a spawn.
			if (_mouthCounter > _mouthTime){
				_mouthCounter = 0;
				_spawnCounter = 0;
				_spawning = true;	
				_needSpawnSnowMan = true;
				head.animator.SetTrigger ("Attack");
			}
		}
	}
	
	// Spawns a snowman instance from our randomly selected array field
	public void SpawnSnowMan(){
		// Integer Random.Range excludes the upper bound, so every slot can be chosen; a null slot
		// skips both the sound and the spawn for this cycle.
		Enemy snowManPrefab = enemies[Random.Range(0,enemies.Length)];
		if (!snowManPrefab){
			return;	
		}
		audioSource.PlayOneShot (attackSound);
		_snowMan = Instantiate(snowManPrefab, enemySpawnPoint.position, Quaternion.identity) as Enemy;
	}
	
	public override bool Hurt (float damage){
		if (base.Hurt (damage)){
			
			
			// 2/3 ish
			if (!_harder && health < _startingHealth * 0.66f){
				_harder = true;
				defaultColor = new Color32(255,200,200,255);
				SetColors(defaultColor);
				_switchHandTime *= 1.5f;
				_handSpeed *= 1.25f;
				_mouthTime *= 0.5f;
				shooters.SetActive(true);
			}
			
			// 1/3 ish
			if (!_hardest && health < _startingHealth * 0.33f){
				_hardest = true;
				defaultColor = new Color32(255,160,160,255);
				SetColors(defaultColor);
				_switchHandTime *= 1.5f;
				_handSpeed *= 1.25f;
				_mouthTime *= 0.5f;	
				shooters.SetActive(true);
			}
			
			return true;
		}
		return false;
	}
	
	public override void Die (){
		base.Die();
		head.animator.SetTrigger ("Die");
	}
	
	public override void OnDeath (){
		base.OnDeath();
        // The high score is saved once base.OnDeath has added the boss's points, before the Win
        // scene loads.
        ScoreManager.instance.SetHighScore();
        Application.LoadLevel("Win");

	}
}
