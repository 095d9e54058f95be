using UnityEngine;

/// <summary>
/// The aircraft of the menu, in the order of Resources/AircraftTextures/AircraftList.txt. An entry
/// stays null when no prefab of that name is found under Resources/Aircraft.
/// </summary>
public class AircraftList : MonoBehaviour {

	public TerminalAircraft[] listOfTerminalAircraft;
	public TerminalAircraft currentTerminalAircraft;

	public void LoadAircrafts() {
		TextAsset textFile = (TextAsset)Resources.Load("AircraftTextures/AircraftList", typeof(TextAsset));
		string[] listOfPrefabNames = textFile.text.Trim().Split(';');

		listOfTerminalAircraft = new TerminalAircraft[listOfPrefabNames.Length];

		for (int i = 0; i < listOfPrefabNames.Length; i++) {
			string prefabName = listOfPrefabNames[i].Trim();

			if (prefabName.Length > 0 && Resources.Load("Aircraft/" + prefabName) != null) {
				TerminalAircraft terminalAircraft = new TerminalAircraft();
				terminalAircraft.prefabName = prefabName;
				listOfTerminalAircraft[i] = terminalAircraft;
			} else {
				Debug.Log("No aircraft prefab for: " + prefabName);
			}
		}
	}

	public TerminalAircraft GetAircraft(string prefabName) {
		foreach (TerminalAircraft terminalAircraft in listOfTerminalAircraft) {
			if (terminalAircraft != null && terminalAircraft.prefabName == prefabName) {
				return terminalAircraft;
			}
		}
		return null;
	}
}
