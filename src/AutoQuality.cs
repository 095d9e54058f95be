/*
 * Sets rendering quality from the hardware once at start, then adjusts anti-aliasing from a
 * measured frame rate. Start picks a quality preset and detailed shadow, light and skinning
 * settings from the processor count. It also sets a texture resolution limit from graphics memory,
 * caps the frame rate at 120 and logs system info. The object survives scene loads, so Update can
 * keep sampling the frame rate, but it acts only in two named scenes. The measured rate and the
 * chosen tier are kept in public static fields.
 */
using UnityEngine;

public class AutoQuality : MonoBehaviour {
    
    /// <summary>
    /// Length in seconds of each frame-rate sampling window; the average is recomputed and
    /// anti-aliasing checked once per window.
    /// </summary>
    public float updateInterval = 1f;

    /// <summary>
    /// Running sum of per-frame rates, frame count and seconds left in the current window; all
    /// three restart when the window closes.
    /// </summary>
    private float accum;
    private int frames;
    private float timeleft;
    /// <summary>
    /// Average frames per second of the last finished window, scaled by the time scale; 0 until the
    /// first window closes.
    /// </summary>
    public static float ActualFrameRate = 0f;

    private GUIStyle style;

    /// <summary>
    /// Tier from 1 to 4 chosen by processor count; it is one higher than the preset index passed to
    /// SetQualityLevel, so tier 4 uses preset 3.
    /// </summary>
    public static int qualityLevel = 0;

    void Awake()
    {
        // Kept alive across scene loads so the frame-rate sampling and the static values persist.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        int w = Screen.width, h = Screen.height;

        style = new GUIStyle();

        style.alignment = TextAnchor.UpperLeft;
        // Font size is 2/75 of the screen height in integer division; a 1080-pixel screen gives
        // 28.
        style.fontSize = h * 2 / 75;
        style.normal.textColor = new Color(0.0f, 1.0f, 1.0f, 1.0f);

        // vSyncCount is set to 0 in every tier, so vertical sync does not override this 120 cap.
        Application.targetFrameRate = 120;

        timeleft = updateInterval;
        
        UpdateQualitySettings();

        RemoveTreeLayer();


        ShowSystemInfo();
    }

    private void CallGarbageCollector()
    {
    }

    /// <summary>
    /// Processor-count thresholds pick the tier: 6 or more gives tier 4, 4–5 gives 3, 2–3 gives 2,
    /// and anything lower gives 1. The preset switch runs first and only when changeQuality is
    /// true, because SetQualityLevel replaces individual settings; the detailed settings are
    /// applied either way. Example: 4 cores selects preset 2 with 100-unit shadows and two
    /// cascades.
    /// </summary>
    private void QualityBasedOnProcessorCount(int processorCount, bool changeQuality)
    {
        if (processorCount >= 6)
        {
            qualityLevel = 4;
      
            if(changeQuality)
            QualitySettings.SetQualityLevel(3, true);

            QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
            QualitySettings.shadowDistance = 150;
            QualitySettings.blendWeights = BlendWeights.FourBones;
            QualitySettings.particleRaycastBudget = 256;
            QualitySettings.pixelLightCount = 2;
            QualitySettings.shadowCascades = 4;
            QualitySettings.shadowProjection = ShadowProjection.CloseFit;
            QualitySettings.softVegetation = false;
            QualitySettings.vSyncCount = 0;

        }
        else if (processorCount >= 4)
        {
            qualityLevel = 3;

            if (changeQuality)
                QualitySettings.SetQualityLevel(2, true);

            QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
            QualitySettings.shadowDistance = 100;
            QualitySettings.blendWeights = BlendWeights.TwoBones;
            QualitySettings.particleRaycastBudget = 64;
            QualitySettings.pixelLightCount = 2;
            QualitySettings.shadowCascades = 2;
            QualitySettings.shadowProjection = ShadowProjection.CloseFit;
            QualitySettings.softVegetation = false;
            QualitySettings.vSyncCount = 0;
        }
        else if (processorCount >= 2)
        {
            qualityLevel = 2;

            if (changeQuality)
                QualitySettings.SetQualityLevel(1, true);

            QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
            QualitySettings.shadowDistance = 100;
            QualitySettings.blendWeights = BlendWeights.OneBone;
            QualitySettings.particleRaycastBudget = 4;
            QualitySettings.pixelLightCount = 1;
            // This later assignment replaces the 100 above, so this tier ends with 50-unit
            // shadows.
            QualitySettings.shadowDistance = 50;
            QualitySettings.shadowCascades = 0;
            QualitySettings.shadowProjection = ShadowProjection.StableFit;
            QualitySettings.softVegetation = false;
            QualitySettings.vSyncCount = 0;
        }
        else
        {
            qualityLevel = 1;

            if (changeQuality)
                QualitySettings.SetQualityLevel(0, true);

            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
            QualitySettings.blendWeights = BlendWeights.OneBone;
            QualitySettings.particleRaycastBudget = 4;
            QualitySettings.pixelLightCount = 1;
            QualitySettings.shadowDistance = 0;
            QualitySettings.shadowCascades = 0;
            QualitySettings.shadowProjection = ShadowProjection.StableFit;
            QualitySettings.shadowDistance = 0;
            QualitySettings.softVegetation = false;
            QualitySettings.vSyncCount = 0;
        }



    }

    private void UpdateQualitySettings()
    {
        int processorCount = SystemInfo.processorCount;

        QualityBasedOnProcessorCount(processorCount, true);

        int memorySize = SystemInfo.graphicsMemorySize;

        // Above 128 MB keeps full-resolution textures; exactly 128 halves them (limit 1); below
        // 128 quarters them (limit 2).
        if (memorySize > 128)
        {
            QualitySettings.masterTextureLimit = 0;
        }
        else if (memorySize >= 128)
        {
            QualitySettings.masterTextureLimit = 1;
        }
        else
        {
            QualitySettings.masterTextureLimit = 2;
        }



    }

    private void Update()
    {
        // Outside these two scenes the window is frozen, so a partly filled window resumes when
        // one of them is loaded again.
        if (Application.loadedLevelName == "MainMenu" || Application.loadedLevelName == "CenaBoeing")
        {
            timeleft -= Time.deltaTime;
            // Sums each frame's instant rate, so every frame weighs equally in the average.
            // Example: 60 frames of 1/60 s at time scale 1 sum to 3600, and 3600 / 60 gives 60.
            accum += Time.timeScale / Time.deltaTime;
            ++frames;

            if (timeleft < 0.0)
            {
                ActualFrameRate = accum / frames;
                timeleft = updateInterval;
                accum = 0.0f;
                frames = 0;

                // When IsMobile returns false, an average below 12 turns anti-aliasing off and one
                // above 45 sets 2x; between the two nothing changes.
                if (!DevicePlatform.IsMobile())
                {
                    if (ActualFrameRate < 12f)
                    {
                        DecreaseQuality();
                    }
                    if (ActualFrameRate > 45f)
                    {
                        IncreaseQuality();
                    }
                }

            }
        }
    }

    private void DecreaseQuality()
    {
        //quanto mais proximo de 4 melhor eh
        if (QualitySettings.antiAliasing != 0)
        {
            QualitySettings.antiAliasing = 0;
        }
    }

    private void IncreaseQuality()
    {
        //quanto mais proximo de 4 melhor eh
        if (QualitySettings.antiAliasing != 2)
        {
            QualitySettings.antiAliasing = 2;
        }

    }

    private void RemoveTreeLayer()
    {

    }

    private bool AddTreeLayer()
    {
        return false;
    }

    private void ShowSystemInfo()
    {
        Debug.Log("processorCount :" + SystemInfo.processorCount);
        Debug.Log("graphicsMemorySize :" + SystemInfo.graphicsMemorySize);
        Debug.Log("systemMemorySize :" + SystemInfo.systemMemorySize);

    }
}
