/*
 * Button handlers that show a loading message and load the Intro or Level1 scene. The shared
 * gameStarting flag lets only the first click, from either handler, load a scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScreen : MonoBehaviour {
	public Button button;
	public Text startText;

	bool gameStarting = false;
        
	public void StartIntro () {
		startText.text = "LOADING...";
		if (!gameStarting) {
			gameStarting = true;
			Application.LoadLevel("Intro");
		}
	}

    public void StartLevel() {
        startText.text = "LOADING...";
        if (!gameStarting) {
            gameStarting = true;
			Application.LoadLevel("Level1");
        }
    }
}
