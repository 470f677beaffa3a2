/*
 * Debug overlay that draws the current values of two stick axes, a trigger axis and two test
 * buttons as stacked labels on every GUI pass. Start and Update do nothing.
 */
using UnityEngine;

public class InputTester : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnGUI()
    {
        float p1x = Input.GetAxis("Player1X");
        float p1y = Input.GetAxis("Player1Y");
        float p2x = Input.GetAxis("Player2X");
        float tr = Input.GetAxis("TriggerAxis");
        var p1Button = Input.GetButton("ButtonTest1");
        var p2Button = Input.GetButton("ButtonTest2");

        // Labels sit 10 pixels apart from the top-left corner. On screen the order is P1 X, P1 Y,
        // P1 button, P2 X, trigger, P2 button, which is not the order the values are read in.
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), p1x.ToString());
        GUI.Label(new Rect(0, 10, Screen.width, Screen.height), p1y.ToString());
        GUI.Label(new Rect(0, 20, Screen.width, Screen.height), p1Button.ToString());
        GUI.Label(new Rect(0, 30, Screen.width, Screen.height), p2x.ToString());
        GUI.Label(new Rect(0, 40, Screen.width, Screen.height), tr.ToString());
        GUI.Label(new Rect(0, 50, Screen.width, Screen.height), p2Button.ToString());
    }
}
