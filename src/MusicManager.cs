using UnityEngine;

/// <summary>
/// Plays the level music, and switches to the boss music once RoomGenerator queues it.
/// </summary>
public class MusicManager : MonoBehaviour {
	public static MusicManager instance;

	/// <summary>
	/// Plays the level music from its clip.
	/// </summary>
	public AudioSource audioSource;
	public AudioClip bossMusic;
	public bool queueBossMusic;

	void Awake () {
		instance = this;
	}

	void Start () {
		if (!audioSource){
			audioSource = GetComponent<AudioSource>();
		}
		// The title music is kept alive across scenes, so it is stopped here; the title screen
		// restarts it.
		if (TitleMusicPersistant.instance){
			TitleMusicPersistant.instance.audioSource.Stop();
		}
		audioSource.Play();
	}

	void Update () {
		if (queueBossMusic){
			queueBossMusic = false;
			audioSource.clip = bossMusic;
			audioSource.Play();
		}
	}
}
