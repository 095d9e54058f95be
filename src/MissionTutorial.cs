/// <summary>
/// Whether the flight running is the tutorial.
/// </summary>
public static class MissionTutorial {
	public static bool isOnTutorial;
}
