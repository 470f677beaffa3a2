/*
 * Fades the scene in on start, and fades it out after QuitStore before loading scene 0. LateUpdate
 * eases OutTransition toward 0 or 1, tints fadeOut black with that alpha, and slides the camera
 * down by that fraction.
 */
using UnityEngine;

public class StoreFadeIn : MonoBehaviour 
{
	public Camera camera;
	public Renderer fadeOut;
	private Material fadeOutMat;

	private float outTransitionVelocity = 0;

	private bool quitting = false;

	float OutTransition { get; set; }

	// Use this for initialization
	void Start () 
	{
		OutTransition = 1.0f;
		camera.transform.position = new Vector3(0,  -OutTransition * camera.orthographicSize / 2, camera.transform.position.z);
		fadeOutMat = fadeOut.material;
	}

	void QuitStore()
	{
		quitting = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(quitting && OutTransition > 0.95f)
		{
			// The 0.95 threshold loads the level before the fade settles, since SmoothDamp only
			// approaches 1.
			Application.LoadLevel(0);
			Analytics.SwitchedScreen("SinglePlayer");
		}
	}

	void LateUpdate()
	{
		if(quitting)
		{ 
			OutTransition = Mathf.SmoothDamp(OutTransition, 1, ref outTransitionVelocity, 0.25f);
		}
		else
		{
			OutTransition = Mathf.SmoothDamp(OutTransition, 0, ref outTransitionVelocity, 0.25f);
		}

		if(OutTransition < 0.01f)
		{
			fadeOut.enabled = false;
		}
		else
		{ 
			fadeOut.enabled = true;
			fadeOutMat.SetColor("_TintColor", new Color(0, 0, 0, OutTransition));

		}


		camera.transform.position = new Vector3(0, -OutTransition * camera.orthographicSize * 2, camera.transform.position.z);

	}
}
