/*
 * Rolls once to decide whether its object survives. The chance comes from RoomGenerator's
 * difficulty, from the last entry when difficulty runs past the end, or from entry 0 when there is
 * no generator.
 */
using UnityEngine;

public class SpawnChance : MonoBehaviour {
	public float[] spawnChancePerDifficulty;

	void Start () {
		float chance;
		if (!RoomGenerator.instance) {
			chance = spawnChancePerDifficulty [0];
		} else {
			if (RoomGenerator.instance.difficulty < spawnChancePerDifficulty.Length) {
				chance = spawnChancePerDifficulty [RoomGenerator.instance.difficulty];
			} else {
				chance = spawnChancePerDifficulty [spawnChancePerDifficulty.Length - 1];
			}
		}

		// A failed roll destroys the whole object; a pass removes only this component.
		if (Random.value > chance) {
			Destroy (this.gameObject);
		} else {
			Destroy (this);
		}
	}
}
