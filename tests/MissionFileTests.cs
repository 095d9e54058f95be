using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MissionFileTests : GameTest {
	[Fact]
	public void MenuMissionListForC172ReadsEachFileInOrderUntilTheFirstMissingIndex() {
		var missions = new List<Mission>();
		Mission m;
		while ((m = MissionCreator.loadMission(AircraftInfo.C172, missions.Count)) != null) missions.Add(m);

		Assert.Equal(new[] { "takeoff", "normal", "landing", "emergency", "waypoints" }, missions.ConvertAll(x => x.missionType));
		Mission first = missions[0];
		Assert.Equal("Take off from Paris-CDG runway 27L and climb to 1500 ft", first.textMission);
		Assert.Equal("07:30", first.hour);
		Assert.Equal("LFPG_27L", first.aeroportoInicial);
		Assert.Equal("1500", first.variavelEvento);
		Assert.Equal("-999", first.angle);
		Assert.Empty(first.waypoints);
		Assert.Equal(3, missions[4].waypoints.Count);
		Assert.Equal(500f, ((MissionWaypoint)missions[4].waypoints[2]).position.y);
	}
}
