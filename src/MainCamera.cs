/*
 * Scrolls the camera up at scrollSpeed, plus extra speed in proportion to how far the player is
 * more than one unit above it, unless locked.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
	public static MainCamera instance;
	public Player player;
	public bool locked;

	public float playerDelta;

	public float scrollSpeed = 1;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if(!locked)
		{
			Vector3 position = transform.position;
			position.y += scrollSpeed * Time.deltaTime;

			// A player 3 units above the camera gives a delta of 2, adding 2.5 units per second;
			// the bosses also read this value.
			playerDelta = Mathf.Clamp(Player.instance.transform.position.y - transform.position.y - 1f, 0f, 100f);
			if(playerDelta > 0f)
			{
				position.y += (playerDelta * 1.25f)* Time.deltaTime;
			}

			transform.position = position;
		}
	}
}
