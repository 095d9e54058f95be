/*
 * On mobile, each press of Escape (the device back key) either quits the application or sends
 * functionTarget to targetObject, depending on action.
 */
using UnityEngine;

public class DeviceBackButton : MonoBehaviour {
	public enum Action{
		exit,
		custom,
	};
	
	public DeviceBackButton.Action action;
	public GameObject targetObject;
	public string functionTarget;
	
	/// <summary>
	/// Set on a press and cleared only on release, so holding the key fires once.
	/// </summary>
	bool blocked;
	
	void performAcition(){
		switch (action) {
			case DeviceBackButton.Action.exit:
				Application.Quit();
				break;
			case DeviceBackButton.Action.custom:
				targetObject.SendMessage(functionTarget);
				break;
		}
			
	}
	
	// Update is called once per frame
	void Update () {
		if (DevicePlatform.IsMobile()){
			if (Input.GetKey(KeyCode.Escape) && !blocked){
				blocked = true;
				performAcition();
			}
			else
				if (!Input.GetKey(KeyCode.Escape))
					blocked = false;
		}
	}
}
