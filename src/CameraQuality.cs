/*
 * Sets a static quality value and fog density once from the processor count. More than two
 * processors gives 0 with density 0.0001; exactly two gives 1 and fewer gives 2, both with 0.0002.
 * An assigned label shows the count.
 */
using UnityEngine;

public class CameraQuality : MonoBehaviour
{
    public static int quality = 0;
    public UILabel debbuguer;

    public float TwoProcessors = 6f;
    public float OneProcessor = 8f;

    // Use this for initialization
    void Start()
    {
        if (debbuguer != null)
        {
            debbuguer.text = "P: " + SystemInfo.processorCount;
        }

        if (SystemInfo.processorCount > 2)
        {
            quality = 0;
            RenderSettings.fogDensity = 0.0001f;
        }

        else if (SystemInfo.processorCount == 2)
        {
            quality = 1;
            RenderSettings.fogDensity = 0.0002f;
        }
        else
        {
            quality = 2;
            RenderSettings.fogDensity = 0.0002f;
        }
    }
}
