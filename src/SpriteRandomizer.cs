/*
 * In Awake, sets this object's SpriteRenderer to a random sprite from the array, if both exist.
 */
using UnityEngine;

public class SpriteRandomizer : MonoBehaviour {
	SpriteRenderer _spriteRenderer;
	public Sprite[] sprites;

	void Awake () {
		_spriteRenderer = GetComponent<SpriteRenderer> ();

		if (_spriteRenderer && sprites.Length > 0) {
			_spriteRenderer.sprite = sprites[Random.Range(0, sprites.Length)];
		}
	}
}
