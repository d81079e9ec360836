/*
 * Scrolls the intro upward at 60 units per second and starts the level after 38 seconds.
 */
using UnityEngine;

public class IntroScroll : MonoBehaviour
{
	public StartScreen startScreen;
	public float timer;

	void Update()
	{
		transform.position += Vector3.up * 60 * Time.deltaTime;

		timer += Time.deltaTime;

		if(timer > 38f)
		{
			startScreen.StartLevel();
		}
	}
}
