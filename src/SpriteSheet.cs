/*
 * Picks a frame from a horizontal texture strip by shifting the material offset in xOffset steps,
 * and changes vertical tiling while keeping the original x scale.
 */
using UnityEngine;

public class SpriteSheet : MonoBehaviour 
{
	private Material mat;
	private Vector2 TextureScale;

	public float xOffset = 0.5f;

	void Start () 
	{
		mat = GetComponentInChildren<MeshRenderer>().material;
		TextureScale = mat.mainTextureScale;
	}

	public void SetSprite(int sprite)
	{
		mat.SetTextureOffset("_MainTex", new Vector2(xOffset * sprite, 0));
	}

	public void SetTextureTilingY(float y)
	{
		mat.SetTextureScale("_MainTex", new Vector2(TextureScale.x, y));
	}
}
