/*
 * Keeps this object from falling more than maxDistance further behind its target than the gap it
 * had at start. It snaps up when that limit is passed and never moves it down.
 */
using UnityEngine;

public class LavaCatchUp : MonoBehaviour
{
    public float maxDistance = 50;
    public Transform ObjectToCatchUpTo;

    private float distance;
    // Use this for initialization
    void Start()
    {
        distance = ObjectToCatchUpTo.position.y - transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        var newDist = ObjectToCatchUpTo.position.y - transform.position.y - distance;
        if (newDist > maxDistance)
        {
            // Example: target at 100 and this object at 90 give a distance of 10; when the target
            // reaches 200, newDist is 100, which exceeds 50, so the object moves to 200 - 10 - 50
            // = 140.
            transform.position = new Vector3(transform.position.x, ObjectToCatchUpTo.position.y - distance - maxDistance, transform.position.z);
        }
    }
}
