/*
 * Syncs a UI toggle with the on-screen joystick: it restores the saved choice at start, and on
 * change updates the player, the cursor and the preference.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoystickToggle : MonoBehaviour
{
	public Player player;
	public Toggle toggle;

	void Start()
	{
		toggle.isOn = PlayerPrefs.GetInt(PlayerPrefsConstants.JoyStickToggle) != 0;
	}

	public void OnToggle()
	{
		player.showJoystick = toggle.isOn;
		Screen.showCursor = ! toggle.isOn;

		PlayerPrefs.SetInt(PlayerPrefsConstants.JoyStickToggle, toggle.isOn ? 1 : 0);
	}

}
