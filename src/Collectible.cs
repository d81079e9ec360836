/*
 * A pickup that bobs up and down until something on the player's layer enters its trigger. Once
 * collected, it hides its sprite, shows optional power-up text, plays an optional sound, and
 * destroys itself collectTime seconds later. Subclasses override Start and OnCollect and call the
 * base versions.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CircleCollider2D))]
public class Collectible : MonoBehaviour {
	
	public float collectTime = 2f;

	public string nameText;
	public string effectText;

	public AudioSource audioSource;
	public AudioClip collectAudio;

	protected SpriteRenderer _spriteRenderer;
	protected float _collectCounter;
	protected bool _collected;
	
	Vector3 _start;
	float _hoverRange = 0.1f;
	float _hoverMod = 1f;
	float _hoverSpeed = 0.005f;
	
	protected virtual void Start () {
		_start = transform.position;
		_spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	protected virtual void Update () {
		// Once collected, the object stays invisible for collectTime seconds before it is
		// destroyed, and it no longer hovers.
		if (_collected) {
			_collectCounter += Time.deltaTime;
			if (_collectCounter > collectTime) {
				Destroy(this.gameObject);
			}
			return;
		}

		// Hover moves a fixed 0.005 per frame, not per second, and reverses once it is more than
		// 0.1 from the start height: about 21 frames up at first, then about 40 frames per swing.
		if(Mathf.Abs(_start.y - transform.position.y) > _hoverRange) {
			_hoverMod = -_hoverMod;
		}
		transform.position += Vector3.up * _hoverMod * _hoverSpeed;
	}
	
	public virtual void OnCollect() {
		// _collected turns repeat calls into no-ops, so each pickup takes effect once.
		if (_collected) {
			return;
		}

		if (!String.IsNullOrEmpty (nameText)) {
			PowerUpText.instance.Show(nameText, effectText);
		}

		if (audioSource && collectAudio) {
			audioSource.PlayOneShot(collectAudio);
		}

		if (_spriteRenderer) {
			_spriteRenderer.enabled = false;
		}
		_collectCounter = 0f;
		_collected = true;
	}
	
	void OnTriggerEnter2D(Collider2D collider) {
		if (_collected) {
			return;
		}

		if (collider.gameObject.layer == LayerConstants.Player) {
			OnCollect();
		}
	}
}
