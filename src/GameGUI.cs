/*
 * Each frame, shows or hides three screen objects based on LevelState's current game state,
 * calling SetActive only when the object's active flag differs. The start screen shows while the
 * game has not started, the in-game screen shows in the other states except Quit, and the credits
 * show in Quit. Once quitting has finished, it also fades in the buttonRelease renderer.
 */
using UnityEngine;

public class GameGUI : MonoBehaviour
{
    public GameObject startGUI;
    public GameObject ingameGUI;
    public GameObject creditsGUI;

    public Renderer buttonRelease;

    private float fadeIn;
    private float fadeInVelocity;
    private void Start()
    {
        if (buttonRelease != null) {
            // Starts fully transparent so that the fade in Update brings it in from zero.
            buttonRelease.material.color = new Color(1, 1, 1, 0);
        }
    }
    private void Update()
    {
        // startGUI has no null check and must be assigned; ingameGUI and creditsGUI are optional.
        if (LevelState.Instance.State == GameState.NotStarted)
        {
            if (!startGUI.activeSelf)
                startGUI.SetActive(true);
        }
        else if (startGUI.activeSelf)
            startGUI.SetActive(false);

        if (ingameGUI != null)
        {
            // The in-game screen stays up through every state except not-started and quit.
            if (LevelState.Instance.State != GameState.NotStarted && LevelState.Instance.State != GameState.Quit)
            {
                if (!ingameGUI.activeSelf)
                    ingameGUI.SetActive(true);
            }
            else if (ingameGUI.activeSelf)
                ingameGUI.SetActive(false);
        }

        if (creditsGUI != null)
        {
            if (LevelState.Instance.State == GameState.Quit)
            {
                if (LevelState.Instance.finishedQuitting && buttonRelease != null)
                {
                    // SmoothDamp eases fadeIn toward 1 with a 0.25 s smoothing time, and
                    // fadeInVelocity carries the damping speed between frames. fadeIn is never
                    // reset, so a later fade continues from the alpha already reached.
                    fadeIn = Mathf.SmoothDamp(fadeIn, 1, ref fadeInVelocity, 0.25f);
                    buttonRelease.material.color = new Color(1, 1, 1, fadeIn);
                }
                if (!creditsGUI.activeSelf)
                    creditsGUI.SetActive(true);
            }
            else if (creditsGUI.activeSelf)
                creditsGUI.SetActive(false);
        }
    }
}
