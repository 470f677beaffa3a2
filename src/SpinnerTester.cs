/*
 * Drives a Spinner from player input and applies its result as this object's z rotation. Update
 * sets the desired direction, from the mouse when controlCamera is set and otherwise from the
 * movement axes. FixedUpdate converts the current rotation to radians, asks Spin for the next
 * angle in degrees and writes it back. Spin changes are forwarded as SpinningStarted or
 * SpinningStopped messages to this object's components.
 */
using UnityEngine;

public class SpinnerTester : MonoBehaviour 
{
	public Camera controlCamera;
	Spinner spinner = new Spinner();

	void FixedUpdate()
	{
		float currentAngle = transform.rotation.eulerAngles.z * Mathf.Deg2Rad;

		transform.rotation = Quaternion.AngleAxis(spinner.Spin(currentAngle), Vector3.forward);
	}

	void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere(transform.position, 2);
		Gizmos.DrawWireSphere(transform.TransformPoint(spinner.PlayerPosition), 0.5f);
	}

	// Use this for initialization
	void Start () 
	{
		spinner.SpinChanged += spinner_spinChanged;
		spinner.DebugTransform = transform;
		spinner.PlayerPosition = new Vector3(-2.1f, 0, 0);
	}

	void spinner_spinChanged (bool spinning)
	{
		if(spinning)
		{
			SendMessage("SpinningStarted", SendMessageOptions.DontRequireReceiver);
		}
		else
		{ 
			SendMessage("SpinningStopped", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(controlCamera != null)
		{ 
			spinner.DesiredDirection = GetMouseDirection(Input.mousePosition.x, Input.mousePosition.y);
		}
		else
		{ 
			Vector3 input = GetMovementInput();

			// Zero input keeps the previous direction instead of resetting it.
			if(input != Vector3.zero)
			{ 
				spinner.DesiredDirection = GetMovementInput();
			}
		}
	}

	Vector3 GetMouseDirection(float x, float y)
	{
		Vector3 mouseInput = controlCamera.ScreenToWorldPoint(new Vector3(x, y));

		Vector3 diff = transform.position - mouseInput ;
		diff.z = 0;
		diff = diff.normalized;

		//For some reason it needs to be backwards. Probably something to do with the camera
		diff *= -1;

		return diff;
	}

	public Vector3 GetMovementInput()
	{
		float x = Input.GetAxis("Horizontal");
		float y = Input.GetAxis("Vertical");
		
		// Axis values under 0.19 in magnitude count as no input, a dead zone.
		if(Mathf.Abs(x) < 0.19f)
			x = 0;
		
		if(Mathf.Abs(y) < 0.19f)
			y = 0;
		
		if(x == 0 && y == 0)
			return Vector3.zero;
		
		return new Vector3(x, y, 0).normalized;
	}
}
