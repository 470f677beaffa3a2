/*
 * Explode gives every child rigidbody an instant impulse, then a radial explosion force from pos
 * within radius. Start and Update are empty.
 */
using UnityEngine;

public class Exploder : MonoBehaviour 
{
    public void Explode(float strength, Vector3 pos, float radius, Vector3 force)
    {

        foreach (var rigid in GetComponentsInChildren<Rigidbody>())
        {
            rigid.AddForce(force, ForceMode.Impulse);

            rigid.AddExplosionForce(strength, pos, radius);
        }
    }

	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}
}
