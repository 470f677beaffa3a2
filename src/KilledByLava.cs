/*
 * Makes an object sink with the lava: on entering a trigger tagged "Lava", it gains drag, is
 * destroyed 4 s later, and rises at lavaSpeed while the lava rises in the Started state.
 */
using UnityEngine;

public class KilledByLava : MonoBehaviour
{
    private bool hitLava;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Lava")
        {
            hitLava = true;
            if (rigidbody != null)
            {
                rigidbody.drag *= 1.25f;
                // Drag rises by a quarter and angular drag doubles with a floor of 0.5, so 0.05
                // becomes 0.5 and 0.4 becomes 0.8.
                rigidbody.angularDrag = Mathf.Max(0.5f, rigidbody.angularDrag * 2);
            }
            Destroy(gameObject, 4f);
        }
    }

    private void FixedUpdate()
    {
        if (hitLava && LevelState.Instance.State == GameState.Started && LevelState.Instance.IsLavaRising)
        {
            rigidbody.MovePosition(transform.position + (Vector3.up * LevelState.Instance.lavaSpeed * Time.deltaTime));
        }
    }
}
