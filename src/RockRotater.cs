using UnityEngine;

/// <summary>
/// Sits on each rock. Turns the rock about z through its rigidbody and measures how fast it turns.
/// </summary>
public class RockRotater : MonoBehaviour
{
    /// <summary>
    /// The player's top turning speed: two full turns per second, in radians.
    /// </summary>
    private const float maxTurnSpeed = 4 * Mathf.PI;

    public Rigidbody CachedRigidBody { get; private set; }
    public Transform CachedTransform { get; private set; }

    /// <summary>
    /// Current turning speed as a share of the player's top turning speed, signed.
    /// </summary>
    public float NormalizedSpeed { get; private set; }

    float lastAngle;

    void Awake()
    {
        CachedRigidBody = rigidbody;
        CachedTransform = transform;
        lastAngle = CachedTransform.rotation.eulerAngles.z;
    }

    public void AddRotation(float radians)
    {
        CachedRigidBody.MoveRotation(Quaternion.AngleAxis(radians * Mathf.Rad2Deg, Vector3.forward) * CachedTransform.rotation);
    }

    void FixedUpdate()
    {
        float angle = CachedTransform.rotation.eulerAngles.z;
        NormalizedSpeed = Mathf.DeltaAngle(lastAngle, angle) * Mathf.Deg2Rad / Time.fixedDeltaTime / maxTurnSpeed;
        lastAngle = angle;
    }
}
