/*
 * Publishes the lava's starting y to LevelState and, after all Updates each frame, places the lava
 * LavaHeight units above its start so it reflects that frame's height.
 */
using UnityEngine;

public class LavaScript : MonoBehaviour {

    Vector3 startPosition;

	// Use this for initialization
    void Start()
    {
        startPosition = transform.position;
        LevelState.Instance.LavaYPosition = transform.position.y;
	}
	
    void LateUpdate()
    {
        transform.position = LevelState.Instance.LavaHeight * Vector3.up + startPosition;
    }
}
