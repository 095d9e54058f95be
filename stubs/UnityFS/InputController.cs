// Stand-in for the Unity FS flight toolkit: InputController, the input (-1..1) of an engine or control surface.
using System;
using UnityEngine;

[Serializable]
public class InputController {
	public enum InputSource { Manual }

	private float input;

	// Manual is the only source.
	public void SetInputSource(InputSource source) { }

	public void SetManualInputMinusOneToOne(float value) {
		input = Mathf.Clamp(value, -1f, 1f);
	}

	public float GetInputMinusOneToOne() {
		return input;
	}
}
