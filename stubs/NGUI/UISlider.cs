// Stand-in for NGUI (UI library): UISlider, a slider holding a value from 0 to 1.
using UnityEngine;

public class UISlider : MonoBehaviour {
	public float value;
}
