using UnityEngine;

/// <summary>
/// A rock that breaks up when jumped off: its pieces are freed onto the dead-rocks layer, which
/// players pass through, and blown apart.
/// </summary>
public class RockExploder : Exploder
{
    public float Strength = 200;
    public float Radius = 5;

    public void Explode(Vector3 pos, Vector3 force)
    {
        foreach (var rigid in GetComponentsInChildren<Rigidbody>())
        {
            rigid.isKinematic = false;
            rigid.useGravity = true;
            rigid.gameObject.layer = Layers.DeadRocks;
        }

        Explode(this.Strength, pos, this.Radius, force);
    }
}
