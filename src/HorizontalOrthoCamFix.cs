/*
 * Sets the camera's orthographic half-height from a fixed world width and the current screen size,
 * and recomputes it whenever the screen size changes.
 */
using UnityEngine;

/// <summary>
/// Maintains the width of the viewport no matter the screen dimensions.
/// </summary>
public class HorizontalOrthoCamFix : MonoBehaviour
{
    int screenWidth;
    int screenHeight;
    public float width = 30;
    void Start()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        
        float oldSize = camera.orthographicSize;
        UpdateSize();
        // orthographicSize is the half-height, so raising the camera by the growth in size keeps
        // the bottom edge of the view where it was at startup.
        transform.position += Vector3.up * (camera.orthographicSize - oldSize);
    }

    void Update()
    {
        if (Screen.width != screenWidth	||	Screen.height != screenHeight)
        {
            UpdateSize();
        }
    }

    void UpdateSize()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;

        float unitsPerPixel = width/screenWidth;
        // Example: width 30 on a 1920x1080 screen gives 0.015625 units per pixel, and 1080 ×
        // 0.015625 / 2 = 8.4375.
        camera.orthographicSize = screenHeight*unitsPerPixel/2;
    }
}
