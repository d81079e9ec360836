using System;
using UnityEngine;
using UnitySampleAssets.CrossPlatformInput;

/// <summary>
/// The start: does the engine's part. It loads the title, clicks Start, plays Level1 with scripted
/// input (keyboard axes, then the mouse, then the joystick), then stops moving so the camera leaves
/// the player to the kill zone, and ends on the Death screen's score.
/// </summary>
public static class Program {
	const float Step = 1f / 30f;

	public static int Main() {
		Scenes.Register();
		Application.LoadLevel("Start");
		Frame();
		StartScreen title = UnityEngine.Object.FindObjectsOfType<StartScreen>()[0];
		title.StartLevel();
		Console.WriteLine("Title: clicked Start, the button reads " + title.startText.text);
		Frame();

		bool dying = false;
		for (int frame = 1; frame <= 120 * 30 && Application.loadedLevelName != "Death"; frame ++) {
			Steer(frame * Step);
			Frame();
			if (!dying && Player.instance && Player.instance.dying) {
				dying = true;
				Console.WriteLine(string.Format("The player dies {0:0.0} units below the camera", MainCamera.instance.transform.position.y - Player.instance.transform.position.y));
			}
			if (frame % 30 == 0 && Player.instance) {
				Console.WriteLine(string.Format("{0,3}s {1}: camera at {2:0.0}, rooms {3}, difficulty {4}, score {5}, multiplier x{6:0.0}, health {7}",
					frame / 30, Application.loadedLevelName, MainCamera.instance.transform.position.y, RoomGenerator.instance.roomsSpawned,
					RoomGenerator.instance.difficulty, ScoreManager.instance.score, ScoreManager.instance.mod, Player.instance.health));
			}
		}
		if (Application.loadedLevelName != "Death") {
			Console.WriteLine("The player never died.");
			return 1;
		}
		Frame();
		Console.WriteLine("Death screen: " + UnityEngine.Object.FindObjectsOfType<SetTextScore>()[0].text.text);
		return 0;
	}

	/// <summary>
	/// Keeps the player a little above the camera's centre while weaving: 15 s on the keyboard axes,
	/// 15 s with the mouse, 15 s on the joystick, then no input at all.
	/// </summary>
	static void Steer(float time) {
		if (!Player.instance || !MainCamera.instance) {
			return;
		}
		Vector3 camera = MainCamera.instance.transform.position;
		float weave = Mathf.Sin(time * 0.8f) * 0.8f;
		float climb = Mathf.Clamp(camera.y + 1f - Player.instance.transform.position.y, -1f, 1f);
		Input.SetAxis("Horizontal", time < 15 ? weave : 0f);
		Input.SetAxis("Vertical", time < 15 ? climb : 0f);
		Input.SetMouseButton(0, time >= 15 && time < 30);
		Input.mousePosition = new Vector3(Screen.width / 2f + weave * 400f, Screen.height / 2f + 80f, 0);
		if (time >= 30 && time < 30 + Step) {
			UnityEngine.Object.FindObjectsOfType<JoystickToggle>()[0].toggle.isOn = true;
			Console.WriteLine("Joystick on, cursor shown: " + Screen.showCursor);
		}
		CrossPlatformInputManager.SetAxis("Horizontal", time >= 30 && time < 45 ? weave : 0f);
		CrossPlatformInputManager.SetAxis("Vertical", time >= 30 && time < 45 ? climb : 0f);
	}

	static void Frame() {
		string scene = Application.loadedLevelName;
		Host.RunFrame(Step);
		if (Application.loadedLevelName != scene) {
			Console.WriteLine("Scene loaded: " + Application.loadedLevelName);
		}
	}
}
