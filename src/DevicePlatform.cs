/*
 * Reports whether the running player is one of the listed mobile platforms, through a static check
 * that needs no instance.
 */
using UnityEngine;

public class DevicePlatform : MonoBehaviour {

	public static bool IsMobile()
	{
		return(
			Application.platform == RuntimePlatform.IPhonePlayer ||
		 	Application.platform == RuntimePlatform.WP8Player ||
		 	Application.platform == RuntimePlatform.Android ||
		 	Application.platform == RuntimePlatform.BlackBerryPlayer ||
		 	Application.platform == RuntimePlatform.TizenPlayer
		);
	}
}
