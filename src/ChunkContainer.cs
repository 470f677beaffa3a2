/*
 * Holds an inspector-assigned array of chunk GameObjects; Start and Update do nothing.
 */
using UnityEngine;

public class ChunkContainer : MonoBehaviour 
{
    public GameObject[] Chunks;

	void Start () 
    {
	
	}
	
	void Update () 
    {
	    
	}
}
