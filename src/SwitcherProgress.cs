/*
 * Shows a labelled progress bar for the menu button being held while the level is not running. On
 * a fresh press it labels that button and resets progress. While the button is held, progress
 * follows LevelState's raw transition. After release the label clears. The bar also moves with the
 * transition and lava height, and shows a farewell text once the game has quit.
 */
using UnityEngine;

public class SwitcherProgress : MonoBehaviour 
{
	ProgressBarScaler scaler;

	float startY;

	// Use this for initialization
	void Start () 
	{
		startY = transform.position.y;
		scaler = GetComponent<ProgressBarScaler>();
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		if(LevelState.Instance.State == GameState.NotStarted || LevelState.Instance.State == GameState.Ended)
		{
			GUIButtons button = GUIInputHelper.AnyButtonPressed();

			if(button != GUIButtons.Nope && LevelState.Instance.SwitchingTo != GUIButtons.Nope)
			{
				switch(button)
				{ 
			
					case GUIButtons.Quit:
						scaler.Text.text = "Exit Game";
						break;
					case GUIButtons.SwitchScene:
						// The label names the other mode: scene 0 offers Multiplayer and scene 1
						// Singleplayer, while other scenes keep the previous text.
						switch(Application.loadedLevel)
						{ 
							case 0:
								scaler.Text.text = "Multiplayer";
							break;
							case 1:
								scaler.Text.text = "Singleplayer";
							break;
						}
						break;
					case GUIButtons.PizzaStore:
						scaler.Text.text = "Pizza Shop";
					break;
				}

				scaler.SetProgress(0);

				transform.position = new Vector3(0, startY -LevelState.Instance.OutTransition * LevelState.Instance.GetCamera().orthographicSize * 2 + LevelState.Instance.LavaHeight, 0);
			}
			else if(GUIInputHelper.AnyButtonHeld() != GUIButtons.Nope)
			{ 
				scaler.SetProgress(LevelState.Instance.OutTransitionRaw);
				transform.position = new Vector3(0, startY-LevelState.Instance.OutTransition * LevelState.Instance.GetCamera().orthographicSize * 2 + LevelState.Instance.LavaHeight, 0);
			}
			else if(GUIInputHelper.AnyButtonHeld() == GUIButtons.Nope)
			{ 
				scaler.Text.text = string.Empty;
				scaler.SetProgress(0);
			}
		}
		else if(LevelState.Instance.State == GameState.Quit)
		{
			scaler.Text.text = "Thanks for playing!";
			scaler.SetProgress(0);
		}
		else
		{ 
			scaler.Text.text  = string.Empty;
			scaler.SetProgress(0);
		}
	}
}
