/*
 * Drives a jetpack's two kinds of child particle systems: the one named "Particles" is the
 * continuous jet, and any other is the launch burst.
 */
using UnityEngine;

public class JetpackScript : MonoBehaviour
{

    private ParticleSystem jet;
    private ParticleSystem launch;

    public void Start()
    {
        // With more than two systems, the last one visited of each kind wins its field.
        var ps = GetComponentsInChildren<ParticleSystem>();
        foreach (var particles in ps)
        {
            if (particles.gameObject.name == "Particles")
            {
                jet = particles;
            }
            else
            {
                launch = particles;
            }
        }
    }

    public void JetpackLaunch()
    {
        launch.Play();
    }

    public void SetJetpackPower(float power)
    {
        // Positive power starts the jet and turns emission on. Zero or less only turns emission
        // off, so the system keeps playing and particles already emitted finish.
        if(power > 0)
        {
            if(!jet.isPlaying)
            {
                jet.Play();
            }
            jet.enableEmission = true;
        }
        else if(power <= 0)
        {
            jet.enableEmission = false;
        }
    }
}
