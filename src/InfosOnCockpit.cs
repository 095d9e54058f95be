/*
 * Every 0.1 seconds, writes the aircraft's airspeed in mph and km/h, and the altitude from
 * AltimeterScript.y, into two labels. The labels are shown only when the aircraft's AircraftInfo
 * reports a cockpit and the cockpit camera is active. The call that first finds the aircraft only
 * records hasCockpit and returns.
 */
using UnityEngine;

public class InfosOnCockpit : MonoBehaviour
{
	private Aircraft aicraft;
	public UILabel lblInfoSpeed;
	public UILabel lblInfoAltitude;

	// Use this for initialization
	void Start ()
	{
		InvokeRepeating("atualizarInformacoes", 0.1f, 0.1f);
	}

	bool hasCockpit = false;

	public void atualizarInformacoes()
	{
		if (!aicraft)
		{
			aicraft = FindObjectOfType<Aircraft>();
			if (aicraft != null)
			{
				AircraftInfo info = aicraft.GetComponent<AircraftInfo>();
				if (info != null)
				{
					hasCockpit = info.hasCockpit;
				}
			}
			return;
		}
		
		//  atualização do anemometro
		float speedInKnots = aicraft.GetAirspeedKnots();
		// Example: 100 knots gives 185.2 km/h and about 115 mph; the label truncates both.
		float speedInKmh = speedInKnots * 1.852f;
		float speedInMph = speedInKmh * 0.621f;
		float altitude = AltimeterScript.y;
		float rotation = aicraft.transform.localEulerAngles.y;
		
		lblInfoSpeed.text = "Speed: " + (int)speedInMph + "mph/ " + (int)speedInKmh + "kmh";
		lblInfoAltitude.text = "Altitude: " + (int)altitude + " ft";

		lblInfoSpeed.enabled = hasCockpit && CockpitCam.cockpitCamIsActive;
		lblInfoAltitude.enabled = hasCockpit && CockpitCam.cockpitCamIsActive;
	}
}
