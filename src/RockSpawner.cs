using UnityEngine;

/// <summary>
/// Places a copy of its rock prefab at its own place, by itself at Start unless a chunk holds it
/// back and spawns it later.
/// </summary>
public class RockSpawner : MonoBehaviour
{
    public GameObject Rock;
    public bool DoNotSpawnOnStart;

    void Start()
    {
        if (!DoNotSpawnOnStart)
        {
            Spawn(string.Empty, this.gameObject.name);
        }
    }

    /// <summary>
    /// The copy is named by the id and its ChunkIdentifier takes the chunk name, so a death by it
    /// reports both.
    /// </summary>
    public void Spawn(string chunkName, string id)
    {
        GameObject rock = (GameObject)Instantiate(this.Rock, this.transform.position, this.transform.rotation);
        rock.name = id;

        var identifier = rock.GetComponent<ChunkIdentifier>();
        if (identifier != null)
        {
            identifier.ChunkName = chunkName;
        }
    }
}
