/*
 * Places this camera's viewport as a square in the top-right corner, percentOfScreen times scale
 * of the screen width wide, inset 0.01 from the edges.
 */
using UnityEngine;

public class CameraSquareSize : MonoBehaviour
{
    public float percentOfScreen = 0.15f;

    // Use this for initialization
    void Start()
    {
        reScaleCamera(1);
    }

    public void reScaleCamera(float scale)
    {
        Rect rect = camera.rect;

        float percent = percentOfScreen * scale;

        // Height is converted to the same pixel length as the width: at 0.15 on 1920x1080, the
        // height is 0.15*1920/1080, about 0.267.
        float height = Screen.width * percent / Screen.height;

        rect.width = percent;
        rect.height = height;

        float padding = 0.01f;
        rect.x = 1 - rect.width - padding;
        rect.y = 1 - height - padding;

        camera.rect = rect;
    }
}
