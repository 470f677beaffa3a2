using UnityEngine;

/// <summary>
/// Places this object at the mouse position in world space, on z = 0.
/// </summary>
public class MouseFollowScript : MonoBehaviour {

    Camera camera;

	// Use this for initialization
	void Start () {
        // Needs a root object named "Camera" that has a Camera component.
        camera = GameObject.Find("/Camera").GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        Vector3 mousePos = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
        transform.position = new Vector3(mousePos.x, mousePos.y, 0f);
	}
}
