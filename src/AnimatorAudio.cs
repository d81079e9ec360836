/*
 * Plays and stops clips through an AudioSource taken from the inspector, else from this object,
 * else from a parent, in that order.
 */
using UnityEngine;

public class AnimatorAudio : MonoBehaviour {

	public AudioSource audioSource;
	public bool correctRolloff = true;
	
	void Start () {
		if (!audioSource){
			audioSource = GetComponent<AudioSource>();	
			if (!audioSource){
				audioSource = GetComponentInParent<AudioSource>();	
			}
		}
		// Unless a custom curve is set, the sound fades linearly to silence at 35 units and gets
		// no pitch shift from motion.
		if (correctRolloff && audioSource.rolloffMode != AudioRolloffMode.Custom){
			audioSource.maxDistance = 35;
			audioSource.rolloffMode = AudioRolloffMode.Linear;
			audioSource.dopplerLevel = 0;
		}
	}
	
	public void PlaySound(AudioClip clip){
		audioSource.PlayOneShot(clip);
	}
	
	public void StopSound(){
		audioSource.Stop();	
	}
}
