/*
 * Moves this object toward a target transform with acceleration. The heading is refreshed every
 * directionCheckDelay seconds; speed ramps up beyond maxRange, ramps down inside the midpoint of
 * minRange and maxRange, and drops to zero at minRange.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour
{
	public Transform transformToFollow;
	public float maxVelocity = 8f;

	public float directionCheckDelay = .25f;
	public float minRange = 1f;
	public float maxRange = 1f;

	public float accelerationMod = 1f;

	float _velocity;
	Vector3 _directionToTransform;
	float _directionCounter;

	void Start()
	{
		_directionToTransform = (transformToFollow.position-transform.position).normalized;
	}

	void Update()
	{
		_directionCounter += Time.deltaTime;
		if(_directionCounter > directionCheckDelay)
		{
			_directionCounter = 0f;
			_directionToTransform = (transformToFollow.position-transform.position).normalized;
		}

		float distanceToTransform = Vector3.Distance(transform.position, transformToFollow.position);
		if(distanceToTransform > maxRange)
		{
			if(_velocity < maxVelocity)
			{
				// Full acceleration reaches maxVelocity in 1/accelerationMod seconds; the last
				// step can overshoot it slightly.
				_velocity += (Time.deltaTime * maxVelocity) * accelerationMod;
			}
		}
		// With minRange 1 and maxRange 3, braking starts below 2; with the defaults of 1 and 1 it
		// starts below 1.
		if(distanceToTransform < minRange + (maxRange-minRange)/2)
		{
			if(_velocity > 0)
			{
				_velocity -= (Time.deltaTime * maxVelocity) * accelerationMod;
			}
		}

		if(distanceToTransform <= minRange)
		{
			_velocity = 0;
		}

		if(_velocity > 0)
		{
			transform.position += (_directionToTransform * _velocity) * Time.deltaTime;
		}
	}
}
