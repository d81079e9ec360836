/*
 * Key names for the PlayerPrefs entries that hold scores and a joystick setting.
 */
using UnityEngine;

public class PlayerPrefsConstants {
	public const string LastScore = "lastscore";
	public const string HighScore = "highscore";
    public const string JoyStickToggle = "joysticktoggle";
}
