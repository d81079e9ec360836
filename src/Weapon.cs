/*
 * Orbits a weapon around its parent's origin once every rotateTime seconds. On trigger contact it
 * hurts enemies, brats and breakables, or destroys snowball-layer projectiles, playing a hit
 * sound. Callers should set attack speed before matching counters, since the counter offset uses
 * rotateTime.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {

    public float rotateCounter; //from 0 tro rotateTime
    public float rotateTime = 2f; //how long it takes to make a full rotation
    public float rotateRange = 1f; //how far from origin 
    public float damage = 1f;
    public AudioSource audioSource;
    public AudioClip hitSound;


    void Start() {
        gameObject.layer = LayerConstants.PlayerWeapon;
        if (!audioSource) {
            audioSource = GetComponent<AudioSource>();
        }
    }

    void Update() {

        rotateCounter += Time.deltaTime;
        if (rotateCounter > rotateTime) {
            rotateCounter -= rotateTime;
        }

        // With rotateTime 2 and a counter of 0.5, this is a quarter turn, or 90 degrees in
        // radians. Sin for x and Cos for y start at the top and move clockwise.
        float angle = Mathf.Deg2Rad * (rotateCounter / rotateTime) * 360;

        transform.localPosition = rotateRange * new Vector3(Mathf.Sin(angle), Mathf.Cos(angle), 0);
        // Turns the angle back to degrees so the weapon faces along its orbit.
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, -angle * Mathf.Rad2Deg));
    }
    void OnTriggerEnter2D(Collider2D collider) {
        if (collider.gameObject.layer == LayerConstants.Enemy || collider.gameObject.layer == LayerConstants.Brat || collider.gameObject.layer == LayerConstants.Breakable) {
            

            Damagable damagable = collider.GetComponent<Damagable>();
            // The hit sound plays only when Hurt reports success.
            if (damagable && damagable.Hurt(damage)) {
                if (audioSource) {
                    audioSource.PlayOneShot(hitSound);
                }
            }
        }
        else if (collider.gameObject.layer == LayerConstants.Snowball) {
            Projectile projectile = collider.GetComponent<Projectile>();
            if (projectile) {
                if (audioSource) {
                    audioSource.PlayOneShot(hitSound);
                }
                projectile.Die();
            }
        }
    }

    public void SetAttackSpeed(float attackSpeed) {
        // An attack speed of 1 gives 2 seconds per turn and 2 gives 1.375. The period never drops
        // below 0.75, and a speed of zero makes it infinite.
        rotateTime = 0.75f + 1.25f / attackSpeed;
    }

    public void MatchCounterToIndex(int index, int total) {
        // Index 1 of 4 with rotateTime 2 gives 0.5, which puts that weapon a quarter turn ahead of
        // index 0.
        rotateCounter = rotateTime * index / total;
    }
}
