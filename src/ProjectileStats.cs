/*
 * Serializable projectile settings passed to Projectile.Fire, which keeps the reference and reads
 * it every frame; Copy makes a shallow memberwise clone.
 */
using System;
using UnityEngine;

[Serializable]
public class ProjectileStats {
	public Team team;
	public ProjectileType type;
	public bool homing = false;
	public float damage = 1f;
	public float speed = 3f;
	public float lifeSpan = 8f;
	public int sortingLayer;

	public ProjectileStats Copy() {
		return (ProjectileStats)MemberwiseClone();
	}
}
