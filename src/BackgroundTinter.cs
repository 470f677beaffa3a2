/*
 * Tints a material's _TintColor from its starting colour toward DestinationColor as the lava nears
 * this object. Nearness is its rise above its start position, less the lava height, over
 * TintRange.
 */
using UnityEngine;

public class BackgroundTinter : MonoBehaviour
{
    public Color DestinationColor;
    public float TintRange = 25;
    Color sourceColor;

    float startY;
    Material tintMaterial;

	void Start ()
	{
        this.tintMaterial = this.renderer.material;
        this.sourceColor = this.tintMaterial.GetColor("_TintColor");

	    this.startY = this.transform.position.y;
	}

    void Update()
    {
        float diff = this.transform.position.y - this.startY; 

        diff -= LevelState.Instance.LavaHeight;
        diff /= this.TintRange;

        // For example, risen 40 with lava at 20 gives (40-20)/25 = 0.8, so the blend is 0.2.
        // Anything at or below the lava gives the full DestinationColor.
        diff = 1 - Mathf.Clamp01(diff);

        var color = Color.Lerp(this.sourceColor, this.DestinationColor, diff);
        this.tintMaterial.SetColor("_TintColor", color);
    }
}
