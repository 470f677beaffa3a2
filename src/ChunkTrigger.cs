/*
 * When the Player enters this trigger, it spawns a chunk at this transform and then removes
 * itself. The chunk is the assigned one, or one from LevelState.GetChunk when none is set. Its
 * rigidbodies take this object's rigidbody velocity.
 */
using UnityEngine;

public class ChunkTrigger : MonoBehaviour 
{
    public GameObject ChunkToSpawn;

    bool alreadyTriggered;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !this.alreadyTriggered)
        {
            // Set before spawning so a second Player contact before the deferred Destroy cannot
            // spawn another chunk.
            this.alreadyTriggered = true;

            GameObject g = (GameObject)Instantiate(this.ChunkToSpawn == null ? LevelState.Instance.GetChunk() : this.ChunkToSpawn,
                transform.position, transform.rotation);

            foreach (var rigid in g.GetComponentsInChildren<Rigidbody>())
            {
                rigid.velocity = this.rigidbody.velocity;
            }

            Destroy(this);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(transform.position, Vector3.one);
    }
}
