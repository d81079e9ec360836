using UnityEngine;

/// <summary>
/// Base of everything that takes damage. A hit lowers health and starts a short invulnerability
/// with a flash; at zero health it dies for deathTime seconds, then OnDeath runs.
/// </summary>
public class Damagable : MonoBehaviour {

	public float health = 1f;
	public float maxHealth = 1f;
	public bool dying;
	public bool dead;
	public AudioSource audioSource;
	/// <summary>
	/// The colour the renderers return to after a flash. Bosses tint it as they get harder.
	/// </summary>
	public Color defaultColor = Color.white;
	/// <summary>
	/// Seconds from Die to OnDeath, the length of the death animation.
	/// </summary>
	public float deathTime = 1f;
	/// <summary>
	/// Seconds of invulnerability after a hit.
	/// </summary>
	public float aegisTime = 0.5f;

	protected float aegisCounter;
	protected float _flashCounter;
	protected float _deathCounter;
	protected SpriteRenderer[] _renderers;

	Color _hurtColor = Color.red;
	bool _isHurtColor;

	protected virtual void Awake () {
	}

	protected virtual void Start () {
		_renderers = GetComponentsInChildren<SpriteRenderer>();
		if (!audioSource){
			audioSource = GetComponent<AudioSource>();
		}
	}

	protected virtual void Update () {
		if (dead){
			return;
		}
		if (dying){
			_deathCounter += Time.deltaTime;
			if (_deathCounter > deathTime){
				OnDeath();
			}
			return;
		}
		UpdateAlive();
	}

	/// <summary>
	/// Counts the invulnerability down, flashing between red and defaultColor every 0.1
	/// seconds while it runs.
	/// </summary>
	protected virtual void UpdateAlive () {
		if (aegisCounter > 0f){
			aegisCounter -= Time.deltaTime;
			_flashCounter += Time.deltaTime;
			if (aegisCounter <= 0f){
				_isHurtColor = false;
				SetColors(defaultColor);
			} else if (_flashCounter > 0.1f){
				_flashCounter = 0f;
				_isHurtColor = !_isHurtColor;
				SetColors(_isHurtColor ? _hurtColor : defaultColor);
			}
		}
	}

	/// <summary>
	/// Returns false, doing nothing, while dying, dead or invulnerable.
	/// </summary>
	public virtual bool Hurt (float damage) {
		if (dying || dead || aegisCounter > 0f){
			return false;
		}
		health -= damage;
		aegisCounter = aegisTime;
		_flashCounter = 0f;
		_isHurtColor = true;
		SetColors(_hurtColor);
		if (health <= 0f){
			Die();
		}
		return true;
	}

	public virtual void Die () {
		dying = true;
		_deathCounter = 0f;
	}

	public virtual void OnDeath () {
		dead = true;
	}

	public void SetColors (Color color) {
		if (_renderers == null){
			return;
		}
		foreach (SpriteRenderer spriteRenderer in _renderers){
			spriteRenderer.color = color;
		}
	}
}
