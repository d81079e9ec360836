/*
 * Marks a room prefab with the difficulty range, boss flags and weight that RoomGenerator sorts it
 * by.
 */
using UnityEngine;

public class Room : MonoBehaviour {
    public int minDifficulty = 0;
    public int maxDifficulty = 4;
    public bool miniBossRoom = false;
    public bool bossRoom = false;
    public int wieght = 1;

    public void Destroy() {
    	Destroy (this.gameObject);
    }
}
