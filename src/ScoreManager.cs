/*
 * Tracks the score, multiplier and high score, and redraws each text only in frames where its
 * value changed. AddPoints scales points by mod and raises the high score. SetHighScore saves both
 * scores to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ScoreManager : MonoBehaviour {
	public Text scoreText;
    public Text highScoreText;
    public Text modText;

	public static ScoreManager instance;
	public int score;
	int _lastScore = 0;
    int _highScore;
    int _lastHighScore;
    /// <summary>
    /// _lastMod starts at 0 so the multiplier text is drawn on the first frame.
    /// </summary>
    float _lastMod = 0f;
	public float mod = 1f;

	void Awake() {
		instance = this;
	}

	void Start() {
		// The high score loads as 0 when nothing has been saved.
		_highScore = PlayerPrefs.GetInt(PlayerPrefsConstants.HighScore);
	}

	void Update() {
		if (score != _lastScore) {
			scoreText.text = "SCORE: " + score;
		}

        if (mod != _lastMod) {
            // The multiplier is shown to one decimal place, a whole value (one that ends in 0) as an
            // integer.
            String newText = String.Format("{0:0.0}", mod);
            if (newText.EndsWith("0")) {
                newText = mod.ToString("0");
            }
            modText.text = "MULTIPLIER: x" + newText;
        }

        if (_highScore != _lastHighScore) {
            highScoreText.text = "HIGH SCORE: " + _highScore;
        }

        _lastMod = mod;
		_lastScore = score;
        _lastHighScore = _highScore;
	}

	public void AddPoints(int points) {
		// Points are scaled and then truncated: 5 points at x1.5 add 7.
		score += (int)(points * mod);
        if (score > _highScore) {
            _highScore = score;
        }
	}

    public void SetHighScore() {
        PlayerPrefs.SetInt(PlayerPrefsConstants.LastScore, score);
        PlayerPrefs.SetInt(PlayerPrefsConstants.HighScore, _highScore);
    }
}
