/*
 * A singleton pool of Projectiles. Start pre-creates projectileCount of them under this object.
 * FireProjectile reuses the first inactive one and grows the pool by one when all are in use.
 * Projectiles return to the pool by deactivating themselves.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProjectileManager : MonoBehaviour {
	public static ProjectileManager instance;

	public Projectile projectilePrefab;
	public Sprite coalSprite;
	public Sprite snowSprite;
	public Sprite dartSprite;
    public Sprite smallIceSpike;
    public Sprite largeIceSpike;

	public List<Projectile> projectiles;
	public int projectileCount = 20;

	void Awake() {
		instance = this;
	}

	void Start() {
		for(int i = 0; i < projectileCount; i ++) {
			AddNewProjectile();
		}
	}

	Projectile AddNewProjectile() {
		Projectile projectile = Instantiate (projectilePrefab) as Projectile;
		projectile.transform.parent = transform;
		projectiles.Add (projectile);

		return projectile;
	}

	public Projectile FireProjectile(ProjectileStats stats, Vector3 origin, Vector3 direction) {

		Projectile newProjectile = null;

		// The pool never shrinks, so extra projectiles made during a burst stay available for
		// later shots.
		for(int i = 0; i < projectiles.Count; i ++) {
			if (!projectiles[i].gameObject.activeInHierarchy) {
				newProjectile = projectiles[i];
				break;
			}
		}

		if (!newProjectile) {
			newProjectile = AddNewProjectile();
		}

		// stats, origin, direction
		newProjectile.Fire(stats, origin, direction);
		
		return newProjectile;
	}
}
