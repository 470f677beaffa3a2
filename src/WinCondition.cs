using UnityEngine;

public class WinCondition : MonoBehaviour 
{
	public MeshRenderer WinBoard;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			WinBoard.enabled = true;
			// Setting the time scale to zero stops time-based movement; it stays paused until
			// something sets it again.
			Time.timeScale= 0;
		}
	}
}
