/*
 * Shakes the screen through ShakeManager when the Jumper2 on the same object jumps or lands, using
 * jumpShakeStrength or landShakeStrength.
 */
using UnityEngine;

[RequireComponent(typeof(Jumper2))]
public  class PlayerScreenShaker : MonoBehaviour {
	
	public float landShakeStrength = 0.25f;
	public float jumpShakeStrength = 0.15f;
	
	// Use this for initialization
	void Start () {
		Jumper2 p = GetComponent<Jumper2>();
		p.OnLanded += new System.Action<Jumper2,RockRotater>(PlayerScreenShaker_OnLanded);
		p.OnJump += player_OnJump;
	}

	void player_OnJump (Jumper2 arg1, Vector3 arg2, RockRotater arg3)
	{
		ShakeManager.ShakeFor(jumpShakeStrength);
	}

	void PlayerScreenShaker_OnLanded (Jumper2 arg1, RockRotater arg2)
	{
		ShakeManager.ShakeFor(landShakeStrength);
	}
}
