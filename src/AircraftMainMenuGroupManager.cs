using UnityEngine;

/// <summary>
/// Lives on the menu object. Aircraft of one group stand together at the terminal: showing an
/// aircraft spawns the rest of its group (once; later they are only shown again) and hides the
/// aircraft of the other groups. An aircraft in no group makes a group of its own.
/// </summary>
public class AircraftMainMenuGroupManager : MonoBehaviour {

	public MainMenuGroup[] listOfMainMenuGroup = new MainMenuGroup[0];

	private string[] GetGroup(string prefabName) {
		foreach (MainMenuGroup group in listOfMainMenuGroup) {
			if (System.Array.IndexOf(group.listOfPrefabNames, prefabName) >= 0) {
				return group.listOfPrefabNames;
			}
		}
		return new string[] {prefabName};
	}

	public void ShowGroupByPrefabName(string prefabName, TerminalSpawnController terminalSpawnController) {
		AircraftList aircraftList = GetComponent<AircraftList>();
		string[] group = GetGroup(prefabName);

		foreach (TerminalAircraft terminalAircraft in aircraftList.listOfTerminalAircraft) {
			if (terminalAircraft == null) {
				continue;
			}

			bool inGroup = System.Array.IndexOf(group, terminalAircraft.prefabName) >= 0;

			if (inGroup && terminalAircraft.aircraft == null) {
				terminalAircraft.aircraft = terminalSpawnController.SpawnAircraft(terminalAircraft.prefabName);
			}
			if (terminalAircraft.aircraft != null) {
				terminalAircraft.aircraft.SetActive(inGroup);
			}
		}

		aircraftList.currentTerminalAircraft = aircraftList.GetAircraft(prefabName);
	}
}
