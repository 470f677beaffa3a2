/*
 * Plays start or stop clips on SpinningStarted and SpinningStopped messages.
 */
using UnityEngine;

public class SpinAudio : MonoBehaviour {

	public AudioSource StartSound;
	public AudioSource StopSound;

	void SpinningStopped()
	{
		StopSound.Play();
	}

	void SpinningStarted()
	{
		StartSound.Play();
	}
}
