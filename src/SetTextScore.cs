/*
 * Shows the last run's score, saved by ScoreManager.SetHighScore, once at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetTextScore : MonoBehaviour {
	public Text text;
	int _lastScore;

	void Start () {
		_lastScore = PlayerPrefs.GetInt (PlayerPrefsConstants.LastScore);
		text.text = "SCORE: " + _lastScore;
	}
}
