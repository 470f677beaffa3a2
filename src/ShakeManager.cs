/*
 * Produces a random offset each frame through one registered instance, which other scripts read
 * via the static ShakeAmount. The jitter is weak by default, strong while a ShakeFor countdown
 * runs, and zero after the level ends.
 */
using UnityEngine;

public class ShakeManager : MonoBehaviour 
{
	/// <summary>
	/// Offset read by other scripts through ShakeAmount; jitters at ambientShake strength when no
	/// timed shake is running.
	/// </summary>
	public Vector3 Shake = Vector3.zero;
	private static ShakeManager Instance;
	float shakeTime;

	public float intensity = 0.2f;
	public float ambientShake = 0.02f;

	void Start() 
	{
		Instance = this;	
	}

	void Update()
	{
		if(LevelState.Instance != null && LevelState.Instance.State == GameState.Ended)
		{
			Shake = Vector3.zero;
			return;
		}

		if(shakeTime <= 0) 
		{ 
			Shake = Random.insideUnitSphere * ambientShake;
		}
		else 
		{
			Shake = Random.insideUnitSphere * intensity;
			shakeTime = Mathf.Max(shakeTime - Time.deltaTime, 0);
		}
	}

	void ShakeNow(float time)
	{
		// Taking the max means a shorter request never cuts a running shake short: ShakeFor(0.5)
		// with 1.2 s left keeps 1.2.
		shakeTime = Mathf.Max(time, shakeTime);
	}

	public static Vector3 ShakeAmount
	{
		get
		{
			return Instance == null ? Vector3.zero : Instance.Shake;
		}
	}

	public static void ShakeFor(float time)
	{
		if(Instance != null)
		{ 
			Instance.ShakeNow(time);
		}
	}
}
