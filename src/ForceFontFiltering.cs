/*
 * Switches this renderer's main texture to point filtering at start. The texture object is shared,
 * so every material using it is affected.
 */
using UnityEngine;

public class ForceFontFiltering : MonoBehaviour 
{
    void Start()
    {
        this.GetComponent<MeshRenderer>().material.mainTexture.filterMode = FilterMode.Point;
    }
}
