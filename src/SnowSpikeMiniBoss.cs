/*
 * Mini-boss that wanders toward random points near the screen center, climbs with the scrolling
 * view once the player is above its spawn height, and flashes yellow shortly before its child
 * SnowBallShooter fires. Hitting it during the flash resets the shooter's countdown, and below 10
 * health it switches to a reddish tint, speed 5 and a fire time of 5. It registers with the boss
 * health bar on start and reports its defeat to the RoomGenerator.
 */
using UnityEngine;

public class SnowSpikeMiniBoss : Enemy
{
	public float speed = 3f;
	float _targetChangeTime = 3f;
	float _targetChangeCounter;
	public Vector3 _target;

	bool _chargeFlash;
	bool _isYellow;

	SnowBallShooter _shooter;
	
	Vector3 _start;

	bool _harder;

	protected override void Start()
	{
		base.Start();
		SetTarget();
		_shooter = GetComponentInChildren<SnowBallShooter>();
		_start = transform.position;

		BossHealth.instance.SetBoss(this);
	}

	protected override void Update()
	{
		base.Update();
		
		if(dead || dying) return;

		// It retargets after 3 seconds or when within 1 unit of the target, whichever comes first.
		_targetChangeCounter += Time.deltaTime;
		if(_targetChangeCounter > _targetChangeTime)
		{
			SetTarget();
		}

		Vector3 direction = (_target-transform.position).normalized;

		transform.position += (direction*speed) * Time.deltaTime;
		
		if(Player.instance.transform.position.y > _start.y)
		{
			// The extra climb adds the camera's scroll plus twice its catch-up delta, more than
			// the camera's 1.25 factor, so the boss keeps up as the view moves up.
			transform.position += Vector3.up * MainCamera.instance.scrollSpeed * Time.deltaTime;
			transform.position += Vector3.up * MainCamera.instance.playerDelta *2f * Time.deltaTime;
		}
		
		// Change targets if we are close to our target
		float distanceToTarget = Vector3.Distance(_target, transform.position);
		if(distanceToTarget < 1f)
		{
			SetTarget();
		}

		// Handle the charge up flashing
		if(_shooter.fireCounter > _shooter.fireTime-2f)
		{
			_chargeFlash = true;
		}
		else if(_chargeFlash)
		{
			_chargeFlash = false;
			
			if(_isYellow)
			{
				SetColors(defaultColor);
			}
		}
		
		// Flashing is skipped while aegisCounter is positive; _flashCounter is inherited from
		// Enemy.
		if(_chargeFlash && aegisCounter <= 0f)
		{
			_flashCounter += Time.deltaTime;
			
			if(_flashCounter > 0.1f)
			{
				_flashCounter = 0f;
				if(_isYellow)
				{
					SetColors(defaultColor);
					_isYellow = false;
				}
				else
				{
					SetColors(Color.yellow);
					_isYellow = true;
				}
			}
		}

	}

	public void SetTarget()
	{
		_targetChangeCounter = 0;
		
		// The target is a random screen point within 300 pixels of the center on each axis,
		// converted to world space and raised to at least the player's height.
		Vector2 target = new Vector2(Random.Range(Screen.width/2-300, Screen.width/2+300), Random.Range(Screen.height/2-300, Screen.height/2+300));
		_target = Camera.main.ScreenToWorldPoint(target);
		
		if(_target.y < Player.instance.transform.position.y)
		{
			_target.y = Player.instance.transform.position.y;
		}

		// The converted point carries the camera's depth, so z is zeroed to keep the boss in the
		// play plane.
		_target.z = 0;
	}

	public override bool Hurt(float damage)
	{
		if(base.Hurt(damage))
		{
			if(_chargeFlash)
			{
				_shooter.fireCounter = 0f;
			}

			// This upgrade applies once; for example, a hit that drops health from 11 to 9
			// triggers it.
			if(!_harder && health < 10)
			{
				_harder =  true;
				defaultColor = new Color32(255, 200, 200, 255);
				_shooter.fireTime = 5;
				speed = 5;
				SetColors(defaultColor);
			}
			
			return(true);
		}
		return(false);
	}

	public override void OnDeath()
	{
		base.OnDeath();

		RoomGenerator.instance.MiniBossDefeated();
	}
}
