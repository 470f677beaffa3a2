/*
 * Drives the player's visuals from Jumper2's state. Awake caches components and subscribes to jump
 * and landing, which launch or idle the jetpack. Each frame sets the trail time, sprite frame,
 * flip and jetpack side, and rotates the child plane toward the impact point on the ground or the
 * velocity in flight. The optional arrow shows aim input while grounded.
 */
using UnityEngine;

[RequireComponent(typeof(Jumper2))]
[RequireComponent(typeof(SpriteSheet))]
[RequireComponent(typeof(PlayerController))]
[RequireComponent(typeof(TrailRenderer))]
[RequireComponent(typeof(Rigidbody))]
public class PlayerRenderer : MonoBehaviour {
	
	private TrailRenderer trailRenderer;
	private SpriteSheet spriteSheet;
	
	private Jumper2 player;
	private Rigidbody cachedRigidbody;
	
	private Transform planeTransform;
	
	private JetpackScript jetpack;
	
	PlayerController playerController;
	
	public GameObject arrow;
	
	// Use this for initialization
	void Awake () {
		trailRenderer = GetComponent<TrailRenderer>();
		spriteSheet = GetComponent<SpriteSheet>();
		player = GetComponent<Jumper2>();
		cachedRigidbody = rigidbody;
		playerController = GetComponent<PlayerController>();
		
		// GetComponentInChildren also searches this object itself, so the first MeshRenderer found
		// is used as the plane.
		planeTransform = GetComponentInChildren<MeshRenderer>().transform;
		if (planeTransform == null) {
			Debug.LogError("Could not find MeshRenderer");
			Debug.Break();
		}
		
		jetpack = GetComponentInChildren<JetpackScript>();
		if (jetpack == null) {
			Debug.LogError("Could not find JetpackScript");
			Debug.Break();
		}
		
		player.OnJump += new System.Action<Jumper2, Vector3, RockRotater>(player_OnJump);
		player.OnLanded += new System.Action<Jumper2, RockRotater>(player_OnLanded);
	}

	void player_OnLanded (Jumper2 arg1, RockRotater arg2)
	{
		jetpack.SetJetpackPower(0f);
	}

	void player_OnJump (Jumper2 arg1, Vector3 arg2, RockRotater arg3)
	{
		jetpack.JetpackLaunch();
	}

	
	// Update is called once per frame
	void Update () {
		if (arrow != null) {
			UpdateArrow();
		}
		
		Vector3 facing;
		
		float extraAngle = 0f;
		
		if (player.IsFlying == false) {
			if (trailRenderer != null) {
				// On the ground the trail length follows the extra speed from Jumper2.
				trailRenderer.time = player.GetExtraSpeed();
			}
			facing = (player.GetImpactPointWorld() - transform.position).normalized;
			
			spriteSheet.SetTextureTilingY(1f);
			spriteSheet.SetSprite(0);
		} else {
			facing = rigidbody.velocity.normalized;
			
			if (trailRenderer != null) {
				// In flight the trail time drops by each frame's time until it reaches 0.
				trailRenderer.time = Mathf.Max(0f, trailRenderer.time - Time.deltaTime); 
			}
			
			
			// Flying left puts the jetpack at a negative z; flying right, with the sprite flipped,
			// at a positive z.
			if (rigidbody.velocity.x < 0f) {
				spriteSheet.SetTextureTilingY(1f);
				extraAngle = Mathf.PI * 3f /4f;
				if (jetpack.transform.localPosition.z > 0f) {
					jetpack.transform.localPosition = new Vector3(jetpack.transform.localPosition.x, jetpack.transform.localPosition.y, -jetpack.transform.localPosition.z);
				}
			} else {
				extraAngle = Mathf.PI / 4f;
				spriteSheet.SetTextureTilingY(-1f);
				
				if (jetpack.transform.localPosition.z < 0f) {
					jetpack.transform.localPosition = new Vector3(jetpack.transform.localPosition.x, jetpack.transform.localPosition.y, -jetpack.transform.localPosition.z);
				}
			}
			
			// Jetpack power is the upward speed, or 0 while falling.
			jetpack.SetJetpackPower( Mathf.Max(rigidbody.velocity.y, 0f) );
			
			
			spriteSheet.SetSprite(1);
		}
		
		// Looks down the Y axis, then spins about that axis by the facing angle in radians plus a
		// quarter turn and the flight offset. Facing right in flight gives 0 + π/2 + π/4.
		planeTransform.rotation = Quaternion.LookRotation(new Vector3(0, -1, 0)) * Quaternion.EulerRotation(0, Mathf.Atan2(facing.y, facing.x) + Mathf.PI / 2 + extraAngle, 0);
	}
	
	void UpdateArrow () {
		
		Vector3 currentMovementInput = playerController.GetMovementInput(true);
		
		// Input shorter than 0.1 hides the arrow, which acts as a dead zone.
		if (!player.IsFlying && currentMovementInput.magnitude > 0.1) {
			arrow.SetActive( true );
			float angle = Mathf.Atan2(currentMovementInput.y, currentMovementInput.x) * Mathf.Rad2Deg;
			
			arrow.transform.rotation = Quaternion.Euler( 0, 0, angle );
		} else {
			arrow.SetActive( false );
		}
	}
}
