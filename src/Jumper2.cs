/*
 * Controls a player that clings to rocks and jumps between them. Landing on a Rocks-layer collider
 * makes HandleCollision store the rock, the contact point and the player's position in the rock's
 * local space. FixedUpdate then pins the player to that local position each step and turns the
 * rock from input, either through AddRotation in Relative mode or through the Spinner otherwise.
 * On fire, Update launches the player from input, gives the rock an opposite impulse and clears
 * attachedRock, so the player flies under gravity with air control. Deadly contacts and falling
 * below the lava call Kill, which takes effect once.
 */
using UnityEngine;
using System;
using System.Collections;

public class Jumper2 : MonoBehaviour
{
    /// <summary>
    /// 4π rad/s, two full turns a second, scaled by input and the physics step in FixedUpdate.
    /// </summary>
    private const float maxAngularVelocity = 4*Mathf.PI;

	public ControlType controlType;
    public float jumpSpeed;
    public float airControlFactor = 14f;
    public RockRotater attachedRock;
    /// <summary>
    /// Stored in the rock's local space so that GetImpactPointWorld follows the rock as it turns.
    /// </summary>
    private Vector3 impactPoint = new Vector3();
    float playerAngle;
	/// <summary>
	/// The player's position in the attached rock's local space; FixedUpdate turns it back into
	/// world space each step, which keeps the player stuck to the rock.
	/// </summary>
	Vector3 playerPos;
    bool impactWasFromBelow;
    PlayerController controller;
    /// <summary>
    /// Set to 0.2 on a jump and counted down in Update; OnCollisionStay ignores contacts until it
    /// reaches zero, so the rock just left is not grabbed again while still touching.
    /// </summary>
    private float collisionStayCounter;

    public event Action<Jumper2, Vector3, RockRotater> OnJump;
    public event Action<Jumper2, GameObject> OnKilled;
    public event Action<Jumper2, RockRotater> OnLanded;

    Spinner spinner = new Spinner();

    private void Start()
    {
        controller = GetComponent<PlayerController>();

        // Affects every object on these two layers, not only this player.
        Physics.IgnoreLayerCollision(Layers.Player, Layers.DeadRocks);

        if (attachedRock != null)
        {
            // When placed on a rock in the scene, the point one unit below the player is treated
            // as the contact point.
            impactPoint = attachedRock.transform.InverseTransformPoint(transform.position + Vector3.down);
            playerPos = attachedRock.transform.InverseTransformPoint(transform.position);
        }
    }

    public bool IsFlying
    {
        get { return attachedRock == null; }
    }

    /// <summary>
    /// In Relative mode, half the rock's absolute normalized speed, or 0 while flying; otherwise a
    /// sixth of the spinner's extra velocity. A jump multiplies speed by 1 plus this value, so a
    /// NormalizedSpeed of -0.6 gives a 1.3x jump.
    /// </summary>
    public float GetExtraSpeed()
    {
        if(controlType == ControlType.Relative)
        {
            return attachedRock == null ? 0 : Mathf.Abs(attachedRock.NormalizedSpeed) * .5f;
        }
        else
        {
            return spinner.ExtraSpinVelocity / 6;
        }
    }

    public Vector3 GetImpactPointWorld()
    {
        if(attachedRock == null)
        {
            return Vector3.zero;
        }

        return attachedRock.transform.TransformPoint(impactPoint);
    }

    private void Update()
    {
        var input = controller.GetMovementInput(true);

        // Without a LevelState, the state and lava checks are skipped and play goes on.
        if (LevelState.Instance != null && LevelState.Instance.State != GameState.Started)
        {
            return;
        }

        collisionStayCounter -= Time.deltaTime;

        // Pins z to 0 every frame to keep the player on the 2D plane.
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);

        if (LevelState.Instance != null)
        {
            // The lava surface is LavaHeight, how far it has risen, plus LavaYPosition, its
            // starting y published by LavaScript.
            if (transform.position.y < LevelState.Instance.LavaHeight + LevelState.Instance.LavaYPosition)
            {
                Kill("Lava", null);
                return;
            }
        }

        if (attachedRock == null)
        {
            // Landing on a dynamic rock made the body kinematic, so flying makes it dynamic again.
            rigidbody.isKinematic = false;
        }

        spinner.DesiredDirection = input;

        if (!IsFlying)
        {
            rigidbody.useGravity = false;

            Debug.DrawLine(transform.position, transform.position + rigidbody.velocity, Color.red);

            var surfaceCenter = (GetImpactPointWorld() - transform.position).normalized;
            surfaceCenter.z = 0;
            var dotForSurface = Vector3.Dot(input, surfaceCenter);
            var courseCorrection = dotForSurface * surfaceCenter;
            // Removes the part of the input that points into the rock, so pushing toward the
            // surface does not aim the jump into it. Example: surfaceCenter (0,-1,0) and input
            // (0.6,-0.8,0) give a dot of 0.8, and the input becomes (0.6,0,0).
            if (dotForSurface > 0)
            {
                input -= courseCorrection;
            }
            Debug.DrawLine(transform.position, transform.position + courseCorrection * 2, Color.blue);
            Debug.DrawLine(transform.position, transform.position + input * 2, Color.green);

            if(controller.FirePressed())
            {
				// On a kinematic rock with almost no input, the jump goes straight up.
				if (attachedRock.CachedRigidBody.isKinematic && input.magnitude < .1)
                {
                    input = Vector3.up;
                }

                rigidbody.isKinematic = false;
                var extraSpeedFactor = 1 + GetExtraSpeed();
                // A dynamic rock with input under 0.1 launches the player away from the rock's
                // center. Otherwise the raw input is used, so its length also scales the speed.
                var direction = (transform.position - attachedRock.transform.position).normalized;
                if(attachedRock.CachedRigidBody.isKinematic || input.magnitude >= 0.1)
                    direction = input;
                rigidbody.velocity = direction*jumpSpeed * extraSpeedFactor;
                spinner.IsSpinning = false;
                if (OnJump != null)
                {
                    OnJump(this, rigidbody.velocity, attachedRock);
                }

                if (attachedRock != null)
                {
                    var exploder = attachedRock.GetComponent<RockExploder>();
                    if (exploder != null)
                    {
                        exploder.Explode(transform.position, input * -5f);
                    }
                    else if (!attachedRock.CachedRigidBody.isKinematic)
                    {
                        // Collisions with this rock were turned off on landing; a dynamic rock
                        // without an exploder gets them back after 0.1 s, once the player has
                        // moved clear.
                        StartCoroutine(RestoreCollision(attachedRock));
                    }
                    // Recoil at twice the jump speed, opposite the jump direction, pushes the rock
                    // away.
                    var delta = direction * -jumpSpeed*2*extraSpeedFactor;
                    attachedRock.CachedRigidBody.AddForce(delta, ForceMode.Impulse);
                }

                
				// Clearing the rock puts the player in flight, and the next Update turns gravity
				// on.
				attachedRock = null;
                collisionStayCounter = 0.2f;
            }
        }
        else
        {
            rigidbody.useGravity = true;
        }
    }

    private void FixedUpdate()
    {
        if (LevelState.Instance != null && LevelState.Instance.State != GameState.Started)
        {
            return;
        }

		var input = controller.GetMovementInput(false);
        
		if (IsFlying)
        {
            // Upward air steering is capped at 0.1 so it adds little lift; sideways and downward
            // input act in full, times airControlFactor.
            input.y = Mathf.Min(0.1f, input.y);
            rigidbody.AddForce(input * airControlFactor);
        }
        else
        {
			Transform rockTransform = attachedRock.CachedTransform;
            transform.position = rockTransform.TransformPoint(playerPos);
            // A zero cap stops physics from spinning the rock while it carries the player.
            attachedRock.CachedRigidBody.maxAngularVelocity = 0;

            if (controlType == ControlType.Relative)
            {
                if (!attachedRock.CachedRigidBody.isKinematic && input.x != 0)
                {
                    // Example: full deflection with a 0.02 s step passes 4π × 0.02 ≈ 0.25.
                    attachedRock.AddRotation(input.x * maxAngularVelocity * Time.fixedDeltaTime);
                }
            }
            else
            {
                if (!attachedRock.CachedRigidBody.isKinematic)
                {
                    // The rock's current z angle is given to the spinner in radians, and the
                    // spinner's result is applied with MoveRotation about the forward axis.
                    rockTransform.rigidbody.MoveRotation(Quaternion.AngleAxis(spinner.Spin(rockTransform.rotation.eulerAngles.z * Mathf.Deg2Rad), Vector3.forward));
                }
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        HandleCollision(collision);
    }

    private void HandleCollision(Collision collision)
    {
        // Grabs only while flying and only objects on the Rocks layer.
        if (IsFlying && collision.gameObject.layer == Layers.Rocks)
        {
            attachedRock = collision.gameObject.GetComponent<RockRotater>();
            // Taking the rock's velocity avoids a jolt on contact.
            rigidbody.velocity = attachedRock.CachedRigidBody.velocity;
            // On a dynamic rock the player becomes kinematic and is carried by FixedUpdate, and
            // collisions with the rock's colliders are turned off so the player does not push it;
            // on a kinematic rock the player stays dynamic.
            rigidbody.isKinematic = !attachedRock.CachedRigidBody.isKinematic;
            if(!attachedRock.CachedRigidBody.isKinematic)
            {
                foreach (var col in attachedRock.GetComponentsInChildren<Collider>())
                {
                    Physics.IgnoreCollision(collider, col);
                }
            }

            if (OnLanded != null)
            {
                OnLanded(this, attachedRock);
            }
			// Kinematic rocks use the actual contact point, while dynamic rocks use the rock's
			// center, so the surface direction in Update points at the center.
			Vector3 worldContactPoint = attachedRock.CachedRigidBody.isKinematic ? collision.contacts[0].point : collision.transform.position;

            impactPoint = attachedRock.transform.InverseTransformPoint(worldContactPoint);
            impactWasFromBelow = (worldContactPoint.y - transform.position.y) > 0;

			// the player's position is sticky in world space; we attempt to convert to the impacted rock's space each time
			playerPos = collision.transform.InverseTransformPoint(transform.position);

            // but we still want to record the player's original absolute angle
			Vector3 normalized = playerPos.normalized;
            playerAngle = Mathf.Atan2(normalized.y, normalized.x);
			spinner.PlayerPosition = playerPos;
			spinner.DesiredDirection = playerPos;
            spinner.DebugTransform = attachedRock.transform;
        }
        else if (collision.gameObject.layer == Layers.Deadly)
        {
			var chunk = collision.gameObject.GetComponent<ChunkIdentifier>();
			// Reports the killer's tag, its chunk name if it has a ChunkIdentifier or an empty
			// string otherwise, and its object name as the id.
			Kill(collision.gameObject.tag, collision.gameObject, chunk != null ? chunk.ChunkName : string.Empty, collision.gameObject.name);
        }
    }

    /// <summary>
    /// Waits 0.1 s, then turns the player's collisions with the rock back on, unless the rock is
    /// gone or has become kinematic.
    /// </summary>
    private IEnumerator RestoreCollision(RockRotater rotater)
    {
        yield return new WaitForSeconds(.1f);
        if (rotater != null && !rotater.CachedRigidBody.isKinematic)
        {
            foreach (var col in rotater.GetComponentsInChildren<Collider>())
            {
                Physics.IgnoreCollision(collider, col, false);
            }
        }
    }

    /// <summary>
    /// Lets a flying player grab a rock it is already touching once the 0.2 s window after a jump
    /// has run out.
    /// </summary>
    private void OnCollisionStay(Collision collision)
    {
        if (IsFlying && collisionStayCounter <= 0)
        {
            HandleCollision(collision);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == Layers.Deadly)
        {
			var chunk = other.GetComponent<ChunkIdentifier>();
			Kill(other.gameObject.tag, other.gameObject, chunk == null ? string.Empty : chunk.ChunkName, other.gameObject.name);
        }
    }

    /// <summary>
    /// Notifies OnKilled listeners, then LevelState, then stops the body's motion.
    /// </summary>
    public void Kill(string killer, GameObject killerObject, string chunk = "", string id = "")
    {
        // A dead player's disabled script still gets collision messages; it dies only once.
        if (!enabled)
        {
            return;
        }
        if (OnKilled != null)
        {
            OnKilled(this, killerObject);
        }
		if (LevelState.Instance != null)
		{
			LevelState.Instance.PlayerDied(this, killer, chunk, id);
		}
        rigidbody.useGravity = false;
        if (!rigidbody.isKinematic)
        {
            rigidbody.velocity = Vector3.zero;
        }
        // Disabling stops Update and FixedUpdate and marks the player as dead for the check above.
        enabled = false;
        // The mesh disappears at once, and the object itself is destroyed one second later.
        Destroy(GetComponentInChildren<MeshRenderer>());
        Destroy(gameObject, 1f);
    }
}
