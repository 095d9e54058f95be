// Stand-in for NGUI (UI library): UIButton, a button that can be turned on or off for clicks.
using UnityEngine;

public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
}
