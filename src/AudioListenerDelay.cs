/*
 * Pauses all audio on start and unpauses it three seconds later.
 */
using UnityEngine;

public class AudioListenerDelay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AudioListener.pause = true;
		Invoke ("EnableAudio",3f);
	}

	private void EnableAudio(){
		AudioListener.pause = false;
	}
	}
