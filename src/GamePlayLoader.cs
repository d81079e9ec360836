/*
 * On Awake, logs a warning and additively loads the Gameplay scene.
 */
using UnityEngine;

public class GamePlayLoader : MonoBehaviour
{
	void Awake()
	{
		Debug.Log("Warning! GamePlayLoader is still in scene" + Application.loadedLevelName);
		Application.LoadLevelAdditive("Gameplay");
	}
}
