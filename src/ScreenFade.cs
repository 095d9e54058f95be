using UnityEngine;

/// <summary>
/// Fades the screen to dark and back. A helper object kept across scenes runs the fade one step
/// per frame; alpha 0 is clear, 1 is dark. The callback is sent to the target when the screen is
/// dark (Fade) or clear (FadeOut).
/// </summary>
public static class ScreenFade {

	private static float DEFAULT_SPEED = 0.05f;

	private static ScreenFader fader;

	private static ScreenFader Fader() {
		if (fader == null) {
			GameObject fadeObject = new GameObject("ScreenFade");
			Object.DontDestroyOnLoad(fadeObject);
			fader = fadeObject.AddComponent<ScreenFader>();
		}
		return fader;
	}

	public static void SetDepth(int depth) {
		Fader().depth = depth;
	}

	public static void FullDark() {
		ScreenFader f = Fader();
		f.Stop();
		f.alpha = 1f;
	}

	public static void FadeOut() {
		FadeOut(null, null, DEFAULT_SPEED);
	}

	public static void FadeOut(GameObject target, string callback, float speedPerFrame) {
		ScreenFader f = Fader();
		f.alpha = 1f;
		f.Begin(target, callback, -speedPerFrame, false);
	}

	public static void Fade(GameObject target, string callback, float speed) {
		Fader().Begin(target, callback, speed, true);
	}
}

public class ScreenFader : MonoBehaviour {

	public float alpha;
	public int depth;

	private GameObject target;
	private string callback;
	private float speed;
	private bool backToClear;

	public void Begin(GameObject target, string callback, float speed, bool backToClear) {
		this.target = target;
		this.callback = callback;
		this.speed = speed;
		this.backToClear = backToClear;
	}

	public void Stop() {
		speed = 0f;
	}

	void Update() {
		if (speed == 0f) {
			return;
		}

		alpha = Mathf.Clamp01(alpha + speed);

		if (speed > 0f && alpha >= 1f) {
			// Dark: the callback runs behind the dark screen, then the fade turns back to clear.
			SendCallback();
			speed = backToClear ? -speed : 0f;
			callback = null;
		} else if (speed < 0f && alpha <= 0f) {
			speed = 0f;
			SendCallback();
		}
	}

	private void SendCallback() {
		if (callback != null && target != null) {
			target.SendMessage(callback);
		}
	}
}
