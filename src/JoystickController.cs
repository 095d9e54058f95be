using UnityEngine;

/// <summary>
/// HUD buttons and sliders set hitCount to 2 when used; it counts down one per frame while no
/// finger is on the screen, and RudderController recentres the rudder once it reaches 0.
/// </summary>
public class JoystickController : MonoBehaviour {
	public static int hitCount;

	void Update () {
		if(Input.touches.Length == 0 && hitCount > 0)
			hitCount--;
	}
}
