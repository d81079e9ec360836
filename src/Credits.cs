/*
 * Button handler that leaves the credits for the scene named Start.
 */
using UnityEngine;

public class Credits : MonoBehaviour {

	public void StartNewGame(){
        Application.LoadLevel("Start");
	}
}
