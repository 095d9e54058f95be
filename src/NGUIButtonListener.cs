using UnityEngine;

/// <summary>
/// Sits on an NGUI button: a click sends functionTarget to target, with the button's own object
/// as argument. A disabled UIButton sends nothing.
/// </summary>
public class NGUIButtonListener : MonoBehaviour {

	public GameObject target;
	public string functionTarget;
	public MainMenuController.ButtonType buttonType;

	void OnClick() {
		UIButton button = GetComponent<UIButton>();
		if (button != null && !button.isEnabled) {
			return;
		}
		target.SendMessage(functionTarget, gameObject);
	}
}
