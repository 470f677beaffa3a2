/*
 * Plays a flipbook from a vertical strip of six frames: the texture scale shows one sixth of its
 * height, and the y offset steps through the frames.
 */
using UnityEngine;

public class LavaAnimator : MonoBehaviour {
	private float frameSize;
	private float originalXOffset;
	private int frames = 6;
	private Material mat;

	private float fps = 5;

	private void Start () {
		mat = renderer.material;
		frameSize = 1f / frames;
		mat.mainTextureScale = new Vector2(mat.mainTextureScale.x, 1f / frames);
		originalXOffset = mat.mainTextureOffset.x;
	}

	private void Update () {
		// Cycles through all frame slots at 5 fps.
		int frame = (int)(Time.time * fps) % frames;

		// Example: at 1.3 s, 1.3 × 5 = 6.5 truncates to 6, 6 % 6 = 0, so the offset is 0; frame 3
		// gives 0.5.
		mat.mainTextureOffset = new Vector2(originalXOffset, frame * frameSize);
	}
}
