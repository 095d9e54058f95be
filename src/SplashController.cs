/*
 * Keeps the screen from sleeping and, one second after Start, stores in TO_LOAD which scene comes
 * next before switching to the Loading scene.
 */
using UnityEngine;

public class SplashController : MonoBehaviour {

    public bool resetPlayerPrefs;

	void Awake () {
	}

    void Start() {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        Invoke("loadGame", 1);
    }

    private void loadGame()
    {
		// An unset Tutorial key reads 0, so only the first launch queues the tutorial; later
		// launches queue MainMenu.
		if(PlayerPrefs.GetInt("Tutorial") == 0) {
			PlayerPrefs.SetInt("Tutorial", 1);
			PlayerPrefs.SetString("TO_LOAD", "Tutorial" );
			PlayerPrefs.Save();
			Application.LoadLevel("Loading");
		} else {
			PlayerPrefs.SetString("TO_LOAD", "MainMenu" );
			PlayerPrefs.Save();
			Application.LoadLevel("Loading");
		}
    }
}
