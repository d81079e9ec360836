/*
 * Gives every listed renderer the same randomly chosen sprite once in Awake, and does nothing if
 * either array is empty.
 */
using UnityEngine;

public class SpriteMultiRandomizer : MonoBehaviour {
	public SpriteRenderer[] spriteRenderers;
	public Sprite[] sprites;
    
	void Awake () {
		if (spriteRenderers.Length > 0 && sprites.Length > 0) {
			int index = Random.Range(0, sprites.Length);
			
			foreach (SpriteRenderer spriteRenderer in spriteRenderers) {
				spriteRenderer.sprite = sprites[index];
			}
		}
	}
}
