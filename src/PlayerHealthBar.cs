/*
 * Sizes a two-part health bar from Player.instance, but only in frames where health or its cap has
 * changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthBar : MonoBehaviour {
	public Image barFront;
	public Image barBack;

	public float health;
	public float maxHealth;
	float _baseScaleX;
	float _origScaleX;

	// Use this for initialization
	void Start () {
		_baseScaleX = barFront.transform.localScale.x;
		_origScaleX = barBack.transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
		if (health != Player.instance.health || maxHealth != Player.instance.maxHealth) {
			health = Player.instance.health;
			maxHealth = Player.instance.maxHealth;

			Vector3 newScale = barBack.transform.localScale;
			// The back bar's width follows the cap: a cap of 7 against a start of 5 gives 1.4
			// times its original scale. The front bar is that width times health/cap, or 0 when
			// the cap is 0.
			newScale.x = _origScaleX * (maxHealth / Player.startingHealth);
			barBack.transform.localScale = newScale;
			_baseScaleX = newScale.x;

			Vector3 barNew = barFront.transform.localScale;
			barNew.x = maxHealth > 0 ? _baseScaleX * (health / maxHealth) : 0f;
			barFront.transform.localScale = barNew;

			Vector3 barPos = barBack.transform.position;
			barPos.x = (_baseScaleX / 2f) + 10f;
			barBack.transform.position = barPos;

			barPos.z += 0.01f;
			// The front bar is pushed left by half the width it lacks and placed slightly forward
			// in z.
			barPos.x += (barNew.x - newScale.x) / 2f;
			barFront.transform.position = barPos;
		}
	}
}
