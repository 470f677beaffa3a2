using UnityEngine;

/// <summary>
/// Plain class, not a component; angles are in radians except where converted for Mathf helpers.
/// </summary>
public class Spinner
{
	const float minSpinVelocity = 1.5f;

	public event System.Action<bool> SpinChanged;

	float spinVelocity = minSpinVelocity;
	float spinAcceleration = 3.5f;

	float playerAngle;
	float lastDirAngle;

	bool isSpinning = true;

	float currentDirDirection;

	public Transform DebugTransform;
	
	public Vector3 PlayerPosition { get; set; }
	public Vector3 DesiredDirection { get; set; }

	public bool IsSpinning 
	{ 
		get 
		{ 
			return isSpinning; 
		} 
		set 
		{
			isSpinning = value;

			if(!isSpinning)
			{
				// Leaving the spinning state resets speed back to the minimum.
				spinVelocity = minSpinVelocity;
			}
		} }


	public float ExtraSpinVelocity
	{
		get
		{
			// Only the speed above the minimum counts, and zero while not spinning.
			return isSpinning == false ? 0 : spinVelocity - minSpinVelocity;
		}
	}

	public float DesiredAngle
	{
		get
		{
			return lastDirAngle;
		}
	}

	//This takes the current angle and returns the angle it should point towards
	public float Spin(float currentAngle)
	{
		isSpinning = true;

		float dirAngle = Mathf.Atan2(DesiredDirection.y, DesiredDirection.x);
		
		//Mathf.DeltaAngle() is in degrees, so need to convert
		float deltaAngle = Mathf.DeltaAngle(Mathf.Rad2Deg * lastDirAngle, Mathf.Rad2Deg * dirAngle);

		// Sign of the input's angular change picks the spin direction.
		float dir = Mathf.Sign(deltaAngle);

		//When spinning, control direction dependent of rotation
		if(Mathf.Abs(deltaAngle) < 0.1f)
		{
			// With under 0.1 degrees of input change, the previous direction is kept.
			dir = currentDirDirection;
		}

		Spinner.DrawAngle(DebugTransform, dirAngle, 4, Color.red, dir);

		Vector3 dPlayerPos = PlayerPosition.normalized;

		//Where the player is at this point in the world
		playerAngle = Mathf.Atan2(dPlayerPos.y, dPlayerPos.x);

		//We want the player to move to this angle, relative to the player position
		float destinationAngle = dirAngle - playerAngle;

		float moveAngle = Mathf.DeltaAngle(Mathf.Rad2Deg * (currentAngle), Mathf.Rad2Deg * (destinationAngle));		
		
		// Base turn limit is 120 degrees per second, later scaled by spinVelocity.
		float maxDelta = Time.deltaTime * 120f;

		//Are we facing the wrong way to help throw?
		if(isSpinning == false && Mathf.Abs(deltaAngle) > 1)
		{
			//Our thrown target forward
			float direction = Mathf.PI * 0.25f * currentDirDirection;

			//Where we are already pointed to along
			float currentAngleW = MakeAnglePositive(currentAngle + playerAngle);

			//Where we want to point to in the world
			float desiredAngleW = currentAngleW + direction;

			float desiredAngleWOrig = MakeAnglePositive(dirAngle);

			Spinner.DrawAngle(DebugTransform, currentAngleW, PlayerPosition.magnitude, Color.yellow);
			Spinner.DrawAngle(DebugTransform, desiredAngleW, PlayerPosition.magnitude, Color.yellow);

			//If we are moving in the right direction and pointing in the correct direction, then start the optimised throw spin
			if((currentDirDirection <= 0 && desiredAngleWOrig <= currentAngleW && desiredAngleWOrig >= desiredAngleW) || (currentDirDirection > 0 && desiredAngleWOrig >= currentAngleW && desiredAngleWOrig <= desiredAngleW))
			{
				isSpinning = true;
			}
		}

		//If we currently are throwing, speed up
		if(isSpinning)
		{
			float acceleration = spinAcceleration * Time.deltaTime;
			
			if(System.Math.Abs(moveAngle) < 0.01 || currentDirDirection != dir || Mathf.Sign(moveAngle) != dir)
			{
				// Stalling, reversing input or turning against the spin decelerates six times
				// faster than it speeds up.
				acceleration *= -6;//slow down
			}

			spinVelocity += acceleration;

			if(spinVelocity >= minSpinVelocity)
			{ 
				maxDelta *= spinVelocity;
			}
			else
			{
				// Dropping below the minimum clamps speed and reports a stop, yet the state stays
				// spinning.
				isSpinning = true;
				spinVelocity = minSpinVelocity;

				if(SpinChanged != null)
	 			{
					SpinChanged(false);
				}
			}
		}

		lastDirAngle = dirAngle;

		// Direction only flips once speed is back at the minimum, so a fast spin cannot reverse
		// instantly.
		if(currentDirDirection != dir && spinVelocity == minSpinVelocity)
		{
			currentDirDirection = dir;
		}

		float angle = Mathf.MoveTowardsAngle(currentAngle * Mathf.Rad2Deg, destinationAngle * Mathf.Rad2Deg, maxDelta);

		Spinner.DrawAngle(DebugTransform, (angle * Mathf.Deg2Rad) + playerAngle, 3, Color.white, spinVelocity);

		return angle;
	}

	float MakeAnglePositive(float angle)
	{
		// Brings the angle into the 0 to 2π range.
		for(; angle > Mathf.PI * 2; angle -= Mathf.PI * 2);

		return angle < 0 ? angle + Mathf.PI * 2 : angle;
	}

	public static void DrawAngle(Transform transform, float angle, float length, Color color, float speed = 0)
	{
		Vector3 direction = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0);

		Debug.DrawLine(transform.position, transform.position + direction * length, color);		

		if(speed != 0)
		{
			// The tick drawn at the line's end is as long as speed.
			Vector3 perp = new Vector3(-direction.y, direction.x, 0).normalized;

			Debug.DrawLine(transform.position + direction * length, transform.position + direction * length + perp * speed, color);		
		}
	}
}
