/*
 * A singleton panel that Show fills with a name and an effect and keeps visible for 3 seconds,
 * after which Update hides it again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PowerUpText : MonoBehaviour {
	public static PowerUpText instance;

	public Text nameText;
	public Text effectText;

	float _counter;

	void Awake () {
		instance = this;
	}

	void Start() {
		// The panel is hidden at Start, after Awake has set instance, so collectibles can still
		// call Show.
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		if (_counter > 0f) {
			_counter -= Time.deltaTime;
		} else {
			gameObject.SetActive(false);
		}
	}

	public void Show (string name, string effect) {
		nameText.text = name;
		effectText.text = effect;

		gameObject.SetActive (true);
		_counter = 3f;
	}
}
