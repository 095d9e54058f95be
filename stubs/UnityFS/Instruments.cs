// Stand-in for the Unity FS flight toolkit: AltimeterScript and the instrument, sound and animation parts.
using UnityEngine;

public class AltimeterScript : MonoBehaviour {
	public static float y;
	// Unity y of altitude 0 (set by the game to the runway height).
	public static float altimeterCorrectionValue;

	public static float getAltitudeByUnityY(float worldY) {
		return (worldY - altimeterCorrectionValue) * 3.28084f;
	}

	void Update() {
		y = getAltitudeByUnityY(transform.position.y);
	}
}

public class AirSpeed : MonoBehaviour {
}

public class HeadingScript : MonoBehaviour {
}

public class RMPEngine : MonoBehaviour {
}

public class RotatingWheels : MonoBehaviour {
}

public class WindAudio : MonoBehaviour {
}
