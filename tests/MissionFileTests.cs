/*
 * Checks mission loading. The first test loads C172 missions by rising index under a decimal-comma
 * culture until the loader returns null, then checks their order and fields. The second starts a
 * B747 flight from a saved index past its missions.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class MissionFileTests : GameTest {
	[Fact]
	public void MenuMissionListForC172ReadsEachFileInOrderUntilTheFirstMissingIndex() {
		var missions = new List<Mission>();
		Mission m;
		// The files' decimal points hold on a device whose locale writes a decimal comma.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			while ((m = MissionCreator.loadMission(AircraftInfo.C172, missions.Count)) != null) missions.Add(m);
		} finally {
			// Restored in finally so a failing load cannot leave the German culture to later
			// tests.
			CultureInfo.CurrentCulture = culture;
		}

		Assert.Equal(new[] { "takeoff", "normal", "landing", "emergency", "waypoints" }, missions.ConvertAll(x => x.missionType));
		Mission first = missions[0];
		Assert.Equal("Take off from Paris-CDG runway 27L and climb to 1500 ft", first.textMission);
		Assert.Equal("07:30", first.hour);
		Assert.Equal("LFPG_27L", first.aeroportoInicial);
		Assert.Equal("1500", first.variavelEvento);
		Assert.Equal("-999", first.angle);
		Assert.Empty(first.waypoints);
		Assert.Equal(3, missions[4].waypoints.Count);
		Vector3 last;
		// The fifth mission's last waypoint is expected at the scene point for these coordinates,
		// with its height set to 500.
		Mission.GetRealWorldPoint(out last, 48.85840f, 2.29450f);
		last.y = 500;
		Assert.Equal(last, ((MissionWaypoint)missions[4].waypoints[2]).position);
	}

	[Fact]
	public void SavedIndexPastTheAircraftsMissionsFliesAndSavesItsFirstMission() {
		LoadFlight(AircraftInfo.B747, 4, 1);
		Assert.True(Scenes.RunUntil(() => Plane != null, 10));
		Assert.Equal("Fly the 747 from Paris-CDG to Paris-Orly", MissionCreator.mission.textMission);
		Assert.Equal(0, PlayerPrefs.GetInt(MainMenuController.MISSION_INDEX));
		NoErrors();
	}
}
