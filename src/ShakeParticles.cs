using UnityEngine;

public class ShakeParticles : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnCollisionEnter(Collision collision)
	{
		// Only collisions with objects tagged Player trigger the burst.
		if(collision.gameObject.tag == "Player")
		{
			GetComponentInChildren<ParticleSystem>().Play();
		}
	}
}
