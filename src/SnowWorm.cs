/*
 * Worm boss whose head wanders toward random points near the screen center while its child
 * SnowBallShooter fires. It flashes yellow in the last two seconds before each shot, and below 10
 * health it takes a reddish tint, speed 5 and a fire time of 5. While dying, it blows up its
 * segments one by one, spread evenly over deathTime. Its segments pass their damage on to it, it
 * registers with the boss health bar, and it reports its defeat to a RoomGenerator if one exists.
 */
using UnityEngine;

public class SnowWorm : Enemy
{
	public Vector3 _target;
	float _targetChangeTime = 3f;
	float _targetChangeCounter;
	public float speed = 3f;
	public Transform head;

	SnowBallShooter _shooter;
	bool _chargeFlash;
	bool _isYellow;

	bool _harder;

	Vector3 _start;

	SnowWormSegment[] _segments;
	int segmentToAsplode;

	protected override void Start()
	{
		base.Start();
		SetTarget();
		_shooter = GetComponentInChildren<SnowBallShooter>();
		_start = transform.position;
		
		// Segments are gathered once, in hierarchy order, which sets the order in which they
		// explode.
		_segments = GetComponentsInChildren<SnowWormSegment>();

		BossHealth.instance.SetBoss(this);
	}

	protected override void Update()
	{
		base.Update();

		if(dead || dying)
		{
			if(dying && segmentToAsplode < _segments.Length)
			{
				// Segment k explodes once the death counter passes k/N of deathTime; with 4
				// segments and deathTime 2, that is just after 0, 0.5, 1 and 1.5 seconds, at most
				// one per frame.
				if(_deathCounter > (deathTime/_segments.Length)*segmentToAsplode)
				{
					_segments[segmentToAsplode].BlowUp();
					segmentToAsplode++;
				}
			}
			return; 
		}

		_targetChangeCounter += Time.deltaTime;
		if(_targetChangeCounter > _targetChangeTime)
		{
			SetTarget();
		}

		// Only the head transform moves here; the worm's root stays where it spawned.
		Vector3 direction = (_target-head.transform.position).normalized;

		head.transform.position += (direction*speed) * Time.deltaTime;
		
		if(Player.instance.transform.position.y > _start.y)
		{
			// Once the player is above the start height, the head climbs with the camera's scroll
			// plus twice its catch-up delta, so it keeps pace with the view.
			head.transform.position += Vector3.up * MainCamera.instance.scrollSpeed * Time.deltaTime;
			head.transform.position += Vector3.up * MainCamera.instance.playerDelta * 2f * Time.deltaTime;
		}
		
		// Change targets if we are close to our target
		float distanceToTarget = Vector3.Distance(_target, head.transform.position);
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
	
	public override bool Hurt(float damage)
	{
		if(base.Hurt(damage))
		{
			// A hit during the flash resets the shooter's counter and delays the shot.
			if(_chargeFlash)
			{
				_shooter.fireCounter = 0f;
			}
			
			// This upgrade applies once, on the first hit that leaves health below 10.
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

	public void SetTarget()
	{
		_targetChangeCounter = 0;
		
		// The range is 500 pixels either side of the center horizontally and 300 vertically; the
		// target is then raised to at least the player's height and flattened to z 0.
		Vector2 target = new Vector2(Random.Range(Screen.width/2-500, Screen.width/2+500), Random.Range(Screen.height/2-300, Screen.height/2+300));
		_target = Camera.main.ScreenToWorldPoint(target);
		
		if(_target.y < Player.instance.transform.position.y)
		{
			_target.y = Player.instance.transform.position.y;
		}
		
		_target.z = 0;
	}

	public override void OnDeath()
	{
		base.OnDeath();

		// The null check lets the worm run in a scene without a RoomGenerator.
		if(RoomGenerator.instance)
		{
			RoomGenerator.instance.MiniBossDefeated();
		}
	}
}
