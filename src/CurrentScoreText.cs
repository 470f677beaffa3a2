/*
 * Shows the single-player height in metres during play, and blank text in multiplayer. In any
 * other state it fades out as OutTransition grows. It then shows the winning player, or the
 * reached height against the high score.
 */
using UnityEngine;

public class CurrentScoreText : MonoBehaviour 
{
    TextMesh mesh;

    Material textMat;

    void Start()
    {
        this.mesh = GetComponent<TextMesh>();
        textMat = this.mesh.renderer.material;
    }

	void Update () 
    {
	    if (LevelState.Instance.State == GameState.Started)
	    {
	        if (LevelState.Instance.IsMultiPlayer)
	        {
                this.mesh.text = "";

	        }
	        else
	        {
                // The cast truncates, so 12.9 shows as "12 m".
                this.mesh.text = (int) LevelState.Instance.PlayerHeight + " m";
	        }
	    }
	    else
	    {
            // Alpha falls twice as fast as the transition: 0.25 gives 0.5, and it hits 0 at 0.5.
            float alpha =  Mathf.Clamp01(1-LevelState.Instance.OutTransition * 2);
            this.textMat.color = new Color(1, 1, 1, alpha);

	        if (LevelState.Instance.IsMultiPlayer)
	        {
                mesh.text = "Player " + LevelState.Instance.WinningPlayer + " Wins!";
	        }
	        else
	        {
                // A high score of zero is treated as none set, so only the height is shown.
                if (LevelState.Instance.HighScore == 0)
                {
                    mesh.text = "Height reached\n " + LevelState.Instance.MaxHeightReached + " m";
                }
                else if (LevelState.Instance.HighScore == LevelState.Instance.MaxHeightReached)
                {
                    mesh.text = "New highscore\n" + LevelState.Instance.MaxHeightReached + " m";
                }
                else
                {
                    mesh.text = "Height reached\n " + LevelState.Instance.MaxHeightReached + " m\n\nHighscore is\n " + LevelState.Instance.HighScore + " m";
                }
	        }

	    }
	}
}
