/*
 * Fires enemy snowballs in bursts: once fireTime seconds pass it starts a burst of shots spaced
 * burstDelay apart, aimed along direction, optionally re-aimed at the player, or in spray mode
 * rotated evenly around a circle. The bosses read and reset fireCounter and fireTime to time their
 * charge flashes.
 */
using UnityEngine;

public class SnowBallShooter : MonoBehaviour
{
	public float fireTime = 2f;
	public float fireCounter;

	public ProjectileStats snowballStats = new ProjectileStats();
	public bool shootPlayer;
	public bool lockBurstsToPlayer = true;
	public bool sprayAndPray;
	public Vector3 direction;
	public bool burstsInProgress;

	public AudioSource audioSource;
	public AudioClip shootSound;

	Vector3 _sprayDirection = new Vector3(1, 0, 0);
	public int bursts = 1;
	public float burstDelay;
	float _burstCounter;
	int _shotsFired; 
	int _sprayAngle;

	protected virtual void Start()
	{
		if(!audioSource)
		{
			audioSource = GetComponent<AudioSource>();
			if(!audioSource)
			{
				audioSource = GetComponentInParent<AudioSource>();
			}
		}

		// Team and speed are set here, replacing any inspector values for them.
		snowballStats.team = Team.Enemy;
		snowballStats.speed = 3f;

		direction.Normalize();
	}
	
	protected virtual void Update()
	{
		if(shootPlayer)
		{
			// With lockBurstsToPlayer, the aim is frozen during a burst, so every shot in it goes
			// the same way.
			if(!lockBurstsToPlayer || !burstsInProgress)
			{
				direction = (Player.instance.transform.position-transform.position).normalized;
			}
		}

		if(!burstsInProgress)
		{
			fireCounter += Time.deltaTime;
			if(fireCounter > fireTime)
			{
				fireCounter = 0f;

				_shotsFired = 0;
				_burstCounter = 0f;
				burstsInProgress = true;
			}
		}
		else
		{
			_burstCounter += Time.deltaTime;
			if(_burstCounter > burstDelay)
			{
				if(audioSource && shootSound)
				{
					audioSource.PlayOneShot(shootSound);
				}

				if(sprayAndPray)
				{
					// Each shot advances the angle by 360/bursts degrees; with 4 bursts the shots
					// go to 90, 180, 270 and 0, that is right, down, left and up.
					_sprayAngle = (_sprayAngle + 360/bursts) % 360;
					_sprayDirection = new Vector3(Mathf.Sin(Mathf.Deg2Rad*_sprayAngle), Mathf.Cos(Mathf.Deg2Rad*_sprayAngle), 0);
					ProjectileManager.instance.FireProjectile(snowballStats, transform.position, _sprayDirection);	
				}
				else
				{
					ProjectileManager.instance.FireProjectile(snowballStats, transform.position, direction);
				}

				_shotsFired++;
				_burstCounter = 0f;


			}

			// Checked after each frame's possible shot, so a burst of 3 ends on the frame its
			// third shot fires and the fire counter then restarts.
			if(_shotsFired >= bursts)
			{
				burstsInProgress = false;
			}
		}
	}
}
