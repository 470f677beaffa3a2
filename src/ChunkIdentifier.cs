/*
 * Carries an inspector-set chunk name string and has no behaviour.
 */
using UnityEngine;

public class ChunkIdentifier : MonoBehaviour 
{
    public string ChunkName;
}
