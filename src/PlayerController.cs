using UnityEngine;

/// <summary>
/// Reads one player's pad: fire through the pad slot PlayerNumber-1, the stick through the axes
/// Player{N}X and Player{N}Y. In the single-player game the mouse, touch and Fire1 also fire.
/// </summary>
public class PlayerController : MonoBehaviour {
	
	public int PlayerNumber = 1;
	
	public bool FirePressed () {
		if (GUIInputHelper.Pressed(GUIButtons.Jump, PlayerNumber - 1)) {
			return true;
		}
		return LevelState.Instance != null && !LevelState.Instance.IsMultiPlayer && LevelState.Instance.FirePressed();
	}
	
	public bool FireDown () {
		return GUIInputHelper.Held(GUIButtons.Jump, PlayerNumber - 1);
	}
	
	/// <summary>
	/// Stick values under 0.19 count as zero, as in SpinnerTester. Normalized gives a direction of
	/// unit length, else the raw stick.
	/// </summary>
	public Vector3 GetMovementInput (bool normalized) {
		float x = Input.GetAxis("Player" + PlayerNumber + "X");
		float y = Input.GetAxis("Player" + PlayerNumber + "Y");
		
		if (Mathf.Abs(x) < 0.19f) {
			x = 0;
		}
		if (Mathf.Abs(y) < 0.19f) {
			y = 0;
		}
		
		Vector3 input = new Vector3(x, y, 0);
		return normalized ? input.normalized : input;
	}
}
