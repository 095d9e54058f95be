/*
 * Loads the scene named by PlayerPrefs "TO_LOAD", falling back to MainMenu, asynchronously.
 * Meanwhile the banner is hidden, the screen is dark, audio is paused, and a percentage text, a
 * bar and a spinner are updated each frame. Garbage collection is forced after half a second.
 */
using UnityEngine;
using System.Collections;
using System;

public class LoadingScene : MonoBehaviour {

    public static string SceneToLoad = "";
    public static string debugger = "";

    public TextMesh completion;
    public TextMesh completionCena;

    public GameObject completionBar;

    private IEnumerator Start() {
        AdController.HideBanner();
        ScreenFade.FullDark();
        ScreenFade.SetDepth(99);
        AudioListener.pause = true;

        Invoke("Garbage", 0.5f);

        lastPercent = 0;
        SceneToLoad = PlayerPrefs.GetString("TO_LOAD");
        if (SceneToLoad == null || SceneToLoad == "") {
            SceneToLoad = "MainMenu";
        }

        if (completionCena != null) {
            // debugger is static, so it accumulates every load, for example "->MainMenu->Level1".
            debugger = debugger + "->" + SceneToLoad;
            completionCena.text = debugger;
        }

        AsyncOperation loadOperation = Application.LoadLevelAsync(SceneToLoad);
        while (!loadOperation.isDone) {
            percent = loadOperation.progress;
            // Progress is clamped so it never moves backward. lastPercent is static, so it is
            // reset before each load.
            percent = percent < lastPercent ? lastPercent : percent;
            completion.text = " " + (int)(percent * 100) + " %";
            // Bar width is maxXScale times progress, so 0.5 with the default 32 gives 16.
            float actualScale = maxXScale * percent;
            completionBar.transform.localScale = new Vector3(actualScale, 1.5f, 1);
            lastPercent = percent;
            ajaxLoading.Rotate(Vector3.forward * percent * -3.6f);
            yield return null;
        }

        yield return loadOperation;
    }

    private void Garbage() {
        System.GC.Collect();
    }

    private float percent;

    private static float lastPercent;

    public Transform ajaxLoading;

    public float maxXScale = 32;
}
