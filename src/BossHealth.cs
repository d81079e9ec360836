/*
 * Shows the current boss's health as a bar. A boss registers itself through SetBoss, and Update
 * then polls its health each frame and resizes the front image only when a value has changed. The
 * bar hides itself once the boss is gone or dying.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHealth : MonoBehaviour {

	public static BossHealth instance;
	public Enemy boss;
	public Image barFront;
	public Image barBack;
	public float health;
	public float maxHealth;

	private float _baseWidth;
	private Vector3 _basePosition;
	
	void Awake(){
		instance = this;
	}
	
	void Start () {
		// The back image's width is the full-health width that the front bar is scaled against.
		_baseWidth = barBack.rectTransform.rect.width;
		_basePosition = barFront.rectTransform.position;
		barFront.rectTransform.position = _basePosition;
	}
	
	void Update () {
		if (!boss || boss.dying){
			boss = null;
			gameObject.SetActive(false);
		} else {
			if (health != boss.health || maxHealth != boss.maxHealth){
				SetHealthBar();
			}
		}
	}
	
	public void SetBoss(Enemy enemy){
		boss = enemy;
		gameObject.SetActive(true);
	}
	
	// Update our boss bar
	public void SetHealthBar(){
		health = boss.health;
		maxHealth = boss.maxHealth;
		// For example, a 200-wide bar at 30 of 120 health gets width 50; a zero max health gives
		// an empty bar rather than a division by zero.
		float w = maxHealth > 0 ? (_baseWidth * (health / maxHealth)) : 0;
		barFront.rectTransform.sizeDelta = new Vector2(w, barFront.rectTransform.sizeDelta.y);
	}
}
