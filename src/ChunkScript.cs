/*
 * Keeps an instantiated level chunk frozen until play begins. Awake stops child rock spawners and
 * gravity, and may mirror the chunk. On the first Update where the game state is Started, it turns
 * gravity on and fires each spawner, then removes itself.
 */
using UnityEngine;

public class ChunkScript : MonoBehaviour 
{
    public bool FirstChunk;
    public bool RandomizeX;

    public float Height = 20;
    public float Width = 30;

    //Instantiate these before and then have the script work.
    void Awake()
    {
        foreach (var spawner in this.GetComponentsInChildren<RockSpawner>())
        {
            // Awake runs before any Start, so spawners are flagged before they could spawn on
            // their own.
            spawner.DoNotSpawnOnStart = true;
        }

        foreach (var rigid in GetComponentsInChildren<Rigidbody>())
        {
            rigid.useGravity = false;
        }

        // The integer overload excludes the maximum, so this is a one-in-two chance. Negating the
        // x scale mirrors the chunk.
        if (RandomizeX && Random.Range(0,2) == 1)
        {
            this.transform.localScale = new Vector3(-this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
        }
    }

	void Start () 
    {
        // Stripping "(Clone)" makes the name passed to spawners match the source object's name.
        this.gameObject.name = this.gameObject.name.Replace("(Clone)", string.Empty);
	}
	
	void Update () 
	{
	    if (LevelState.Instance.State == GameState.Started)
	    {
            foreach (var rigid in GetComponentsInChildren<Rigidbody>())
            {
                rigid.useGravity = true;
            }

	        int i = 0;
            foreach (var spawner in this.GetComponentsInChildren<RockSpawner>())
            {
                // Each spawner gets the chunk name plus its index in GetComponentsInChildren
                // order.
                spawner.Spawn(this.gameObject.name, (i++).ToString());
            }

	        // Only this component is destroyed, so the release runs once while the chunk stays.
	        Destroy(this);
	    }
	}

    void OnDrawGizmos()
    {
        // Draws the chunk bounds rising Height from its origin, Width across.
        Gizmos.DrawWireCube(transform.position + Vector3.up * Height/2, new Vector3(Width, Height, 1));
    }
}
