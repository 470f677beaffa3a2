using UnityEngine;

/// <summary>
/// Lets the object rise but never fall below its highest height so far.
/// </summary>
public class KeepUp : MonoBehaviour
{
    float minY;
    // Use this for initialization
    void Start()
    {
        minY = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(transform.position.x, Mathf.Max(minY, transform.position.y), transform.position.z);
        // Raising the floor each frame makes the ratchet one-way.
        minY = transform.position.y;
    }
}
