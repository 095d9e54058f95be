using UnityEngine;

/// <summary>
/// The taxi route of an airport (the LFPG/LFPO A* prefabs). While it runs the taxi may be skipped.
/// </summary>
public class Pathfinding : MonoBehaviour {

	void Awake() {
		SkipTaxingController.isPathFindingActive=true;
	}

	public void endFinding() {
		SkipTaxingController.isPathFindingActive=false;
	}
}
