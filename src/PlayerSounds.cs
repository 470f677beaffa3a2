/*
 * Plays the jump, land and death sounds of the Jumper2 assigned to Player by subscribing to its
 * events in Awake; a sound left unassigned is skipped.
 */
using UnityEngine;

public class PlayerSounds : MonoBehaviour {
	
	public AudioSource JumpSound;
	public AudioSource LandSound;
	public AudioSource DeathSound;
	
	public Jumper2 Player;
	void Awake () {
		if (Player == null) {
			Debug.LogError("PlayerSounds missing Player");
			Debug.Break();
		}
		
		// Subscribing in Awake hooks the sounds before any Start runs.
		Player.OnJump += new System.Action<Jumper2, Vector3, RockRotater>(Player_OnJump);
		Player.OnLanded += new System.Action<Jumper2, RockRotater>(Player_OnLanded);
		Player.OnKilled += new System.Action<Jumper2, GameObject>(Player_OnKilled);
	}
	
	
	
	void Player_OnKilled (Jumper2 arg1, GameObject arg2)
	{
		if (DeathSound != null) {
			DeathSound.Play();
		}
	}

	void Player_OnLanded (Jumper2 arg1, RockRotater arg2)
	{
		if (LandSound != null) {
			LandSound.Play();
		}
	}

	void Player_OnJump (Jumper2 arg1, Vector3 arg2, RockRotater arg3)
	{
		if (JumpSound != null) {
			JumpSound.Play();
		}
	}
}
