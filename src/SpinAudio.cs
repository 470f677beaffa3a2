using UnityEngine;

public class SpinAudio : MonoBehaviour {

	public AudioSource StartSound;
	public AudioSource StopSound;

	/// <summary>
	/// StopSound is never played here.
	/// </summary>
	void SpinningStopped()
	{
	}

	void SpinningStarted()
	{
		StartSound.Play();
	}
}
