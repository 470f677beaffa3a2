/*
 * Creates copies of ObjectToSpawn around this object. It either lays out a fixed batch at start in
 * even vertical steps with random x, or runs an endless timed stream after Delay. SpawnArea sets
 * the box size, which is also drawn as a gizmo.
 */
using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour 
{
	public int amountToSpawnAtStart = 0;
	public float Delay = 0;
	public float Time = 1;
	public float RandomTime = 0.5f;
	public float RandomX = 2f;

	public Vector3 SpawnArea;

	public GameObject ObjectToSpawn;
	// Use this for initialization
	void Start () 
	{
		if(amountToSpawnAtStart > 0)
		{
			// Example: SpawnArea.y of 10 with 5 objects gives steps of 2, so y offsets run -5, -3,
			// -1, 1, 3.
			float separatedY = SpawnArea.y / amountToSpawnAtStart;

			for(int i = 0; i < amountToSpawnAtStart; i++)
			{
				Vector3 position = new Vector3(transform.position.x + (SpawnArea.x * Random.value) - SpawnArea.x * 0.5f, transform.position.y + (separatedY * i) - SpawnArea.y / 2f, transform.position.z);
				Instantiate(ObjectToSpawn, position, transform.rotation);
			}
		}
		else
		{ 
			StartCoroutine(Spawn());
		}
	}

	IEnumerator Spawn()
	{
		yield return new WaitForSeconds(Delay);

		while(true)
		{
			Instantiate(ObjectToSpawn, transform.position + (SpawnArea * Random.value  - SpawnArea * 0.5f), transform.rotation);
			yield return new WaitForSeconds(Time + Random.value * RandomTime);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDrawGizmos()
	{

		Gizmos.DrawWireCube(transform.position, SpawnArea);
	}
}
