/*
 * Runs whole flights through LoadFlight, choosing the aircraft and mission index, then moves the
 * aircraft by hand and fakes runway contacts with Touch to check each mission's outcome. The
 * outcomes cover spawn pose, rings, engine state, the kinematic freeze after a crash, saved prefs
 * and replay files, and scene changes. The helpers look objects up freshly on every call, so after
 * a new flight loads they return that scene's objects. Most tests end with NoErrors, which checks
 * the log from the whole flight.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests : GameTest {
	static MissionCreator Creator { get { return Object.FindObjectOfType<MissionCreator>(); } }
	static Transform Runway(string name) { return GameObject.Find(name).transform; }
	static bool Near(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.01f; }
	/// <summary>
	/// Matches exact names, so clones must be asked for with their (Clone) suffix.
	/// FindObjectsOfType returns only active objects.
	/// </summary>
	static GameObject[] Named(string name) { return Object.FindObjectsOfType<GameObject>().Where(g => g.name == name).ToArray(); }

	static Aircraft Fly(string aircraft, int index) {
		LoadFlight(aircraft, index, 1);
		// The test fails if the aircraft is not present within 5 s of loading.
		Assert.True(Scenes.RunUntil(() => Plane != null, 5));
		return Plane;
	}

	// The host reports the aircraft touching a runway end's surface.
	static void Touch(Aircraft plane, string runway, bool grounded, float speed, float bank) {
		Host.SetGrounded(plane.gameObject, grounded);
		plane.transform.localEulerAngles = new Vector3(0, plane.transform.localEulerAngles.y, bank);
		plane.rigidbody.velocity = plane.transform.forward * speed;
		// Touch keeps the yaw, sets the pitch to 0, uses bank as the roll around z and sets the
		// speed along the nose. The collision names the runway end's child object Runway. The 0.2
		// s run lets the aircraft react before the caller checks it.
		plane.gameObject.SendMessage("OnCollisionEnter", new Collision(Runway(runway).Find("Runway").gameObject, plane.transform.position));
		Run(0.2f);
	}

	[Fact]
	public void TakeoffMissionSkipsTheTaxiEndsAboveTheTargetAltitudeAndShowsItsReplayBeforeTheMenu() {
		Fly(AircraftInfo.C172, 2);   // a landing mission at LFPO first: its altimeter zero does not carry over
		Run(1);
		Aircraft plane = Fly(AircraftInfo.C172, 0);   // LFPG_27L, climb to 1500 ft
		MissionCreator creator = Creator;
		Assert.Equal(Runway("LFPG_27L").eulerAngles.y, plane.transform.eulerAngles.y, 2);
		Assert.True(SkipTaxingController.isPathFindingActive);
		Assert.Single(Named("LFPG_Astar(Clone)"));
		Run(1);
		// The goal ring's height, converted to altitude, must lie within 1500 to 1600 ft.
		Assert.InRange(AltimeterScript.getAltitudeByUnityY(GameObject.Find("GoalRing(Clone)").transform.position.y), 1500f, 1600f);

		OrbitCam orbit = plane.GetComponentInChildren<OrbitCam>();
		Vector3 orbitStart = orbit.transform.localPosition;
		// The orbit camera is pushed away and the aircraft set moving, so the k reset must visibly
		// undo both.
		orbit.transform.localPosition += Vector3.one * 5;
		plane.rigidbody.velocity = plane.transform.forward * 5;
		Press("k", 1);
		Assert.True(Near(creator.airportManager.GetTakeOffPosition(Vector3.up), plane.transform.position));
		// The reset heading is the take-off marker's yaw turned by 180°.
		Assert.Equal(0, Mathf.DeltaAngle(creator.airportManager.apmTakeoff.eulerAngles.y + 180, plane.transform.eulerAngles.y), 2);
		Assert.Equal(Vector3.zero, plane.rigidbody.velocity);
		Assert.True(Near(orbitStart, orbit.transform.localPosition));

		Host.SetKey("0", true);
		// Holding the 0 key must end the path finding within 60 s. The aircraft then sits 10 to 13
		// m above the take-off position and its A* object is removed.
		Assert.True(Scenes.RunUntil(() => !SkipTaxingController.isPathFindingActive, 60));
		Assert.InRange(plane.transform.position.y - creator.takeoffPosition.y, 10f, 13f);
		Assert.Empty(Named("LFPG_Astar(Clone)"));
		Assert.True(MissionCreator.alreadyTakeOff);

		// The recorded flight ends in its replay, written out and marked finished; MAIN MENU leads on.
		Assert.True(Scenes.RunUntil(() => Shown("ReplayCamera"), 120));
		// y in metres times 3.28084 gives feet, 1500 to 1520 at the replay.
		Assert.InRange(plane.transform.position.y * 3.28084f, 1500f, 1520f);
		NoErrors();
		// The pref key suffix is the mission index plus one, so index 0 saves C172_1 and index 2
		// saves C172_3.
		Assert.Equal(1, PlayerPrefs.GetInt("C172_1"));
		Assert.Equal(2, Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS));
		Assert.True(new FileInfo(Path.Combine(persistent, "C1720_0.dat")).Length > 4 && File.Exists(Path.Combine(persistent, "C1720.dat")));
		Scenes.Tap(GameObject.Find("Replay_onButtonMainMenuClicked").transform);
		Assert.Equal("Loading", Application.loadedLevelName);
		// Tapping the main menu button passes through Loading and must reach MainMenu within 30 s.
		Assert.True(Scenes.RunUntil(() => Application.loadedLevelName == "MainMenu", 30));
	}

	[Fact]
	public void NormalMissionRouteIsCutInto600UnitRingsShownInAWindowNearTheAircraft() {
		Aircraft plane = Fly(AircraftInfo.C172, 1);   // LFPG_27L -> LFPO_26
		Assert.Equal(Runway("LFPG_27L").eulerAngles.y, plane.transform.eulerAngles.y, 2);
		Run(1);
		Positioning[] route = NewApproachingVector.lstPositions;
		Assert.True(route.Length > 30);
		Assert.Equal(600f, Vector3.Distance(route[0].pos, route[1].pos), 1);
		Assert.True(Vector3.Distance((Vector3)NewApproachingVector.lstGPSPoints[NewApproachingVector.lstGPSPoints.Count - 1], Runway("LFPO_26").position) < 20);
		TGMinimap2 minimap = Object.FindObjectOfType<TGMinimap2>();
		Assert.NotNull(minimap.renderedGPSTexture);
		Assert.Same(minimap.renderedGPSTexture, minimap.map.mainTexture);

		GameObject[] rings = Enumerable.Range(0, 15).Select(i => GameObject.Find("W " + i)).ToArray();
		foreach (int nearest in new[] { 0, 20, route.Length - 1 }) {
			plane.transform.position = route[nearest].pos;
			Run(0.3f);
			// The window normally starts at the nearest point but is clamped to Length-15 at the
			// end, so all 15 rings fit. At nearest 20, rings W 0 to W 14 sit on points 20 to 34
			// and only W 0 is green. At the last point every ring is green.
			int first = nearest == 0 ? 0 : nearest == 20 ? 20 : route.Length - 15;   // the window stays inside the route
			for (int i = 0; i < 15; i++) {
				Assert.True(Near(route[first + i].pos, rings[i].transform.position));
				Assert.Equal(first + i <= nearest ? Color.green : Color.blue, rings[i].renderer.material.color);
			}
		}

		// A second build of the route numbers its rings afresh.
		Object.FindObjectOfType<NewApproachingVector>().createWaypoints(NewApproachingVector.MissionType.Normal);
		Run(1);
		Assert.Equal(route.Length, NewApproachingVector.lstPositions.Length);

		Scenes.Click("ButtonWarp");
		Assert.True(Near(new Vector3(-1599.061f, 227.0f, -10061.241f), plane.transform.position));
		NoErrors();
	}

	[Fact]
	public void LandingMissionStartsInTheAirAndATouchdownOnTheRightRunwayCompletesIt() {
		Fly(AircraftInfo.C172, 1);   // a flight left while still taxiing
		Aircraft plane = Fly(AircraftInfo.C172, 2);   // from 1500 ft at 48.75340,2.46075 to LFPO_26
		MissionCreator creator = Creator;
		Transform runway = Runway("LFPO_26");
		Vector3 start;
		Mission.GetRealWorldPoint(out start, 48.75340f, 2.46075f);
		start.y = 1500 / Conversions.MetersToFeet + runway.position.y;
		// 1500 ft is converted to metres above the runway height, and the altimeter's zero is set
		// to that runway.
		Assert.True(Near(start, plane.transform.position));
		Assert.Equal(runway.position.y, AltimeterScript.altimeterCorrectionValue);
		Assert.True(Vector3.Angle(plane.transform.forward, runway.position - start) < 0.1f);
		// The starting speed equals the aircraft's forcedVelocity.
		Assert.Equal(plane.GetComponent<AircraftInfo>().forcedVelocity, plane.rigidbody.velocity.magnitude, 2);
		Run(1);
		Assert.Equal(3, NewApproachingVector.lstGPSPoints.Count);   // ahead of the aircraft, then the final approach
		Assert.True(Vector3.Distance((Vector3)NewApproachingVector.lstGPSPoints[2], runway.position) < 20);
		Assert.Equal(0.8f, plane.GetComponentInChildren<Engine>().ThrottleController.GetInputMinusOneToOne(), 3);
		Scenes.Click("ButtonSkip");   // no taxi route in the air: nothing to skip
		Assert.Equal("CenaBoeing", Application.loadedLevelName);

		Touch(plane, "LFPO_26", true, 20, 0);
		Assert.False(plane.rigidbody.isKinematic);
		Assert.True(creator.missionLandedOnCorrectRunway);
		Assert.Single(Named("LFPO_Astar(Clone)"));
		// Counting Touch's 0.2 s, the completed text is hidden at 4.8 s and shown at 5.2 s.
		Run(4.6f);
		Assert.False(creator.missionCompletedText.activeSelf);
		Run(0.4f);
		Assert.True(creator.missionCompletedText.activeSelf);
		Scenes.Click("ButtonSkip");
		Assert.True(Shown("ReplayCamera"));
		Assert.Equal(1, PlayerPrefs.GetInt("C172_3"));
		NoErrors();
	}

	[Fact]
	public void ACrashOrSinkingUnderTheRunwayFreezesTheAircraftAndGoesBackToTheMenu() {
		Aircraft plane = Fly(AircraftInfo.C172, 2);
		Run(0.5f);
		ShadowManager shadow = Object.FindObjectOfType<ShadowManager>();
		Touch(plane, "LFPO_26", false, 20, 0);
		// A touch without wheels on the ground is a crash. It freezes the aircraft, stops every
		// engine, spawns the explosion and flames, and hides the shadow.
		Assert.True(plane.rigidbody.isKinematic);
		Assert.Equal(Vector3.zero, plane.rigidbody.velocity);
		Assert.All(plane.GetComponentsInChildren<Engine>(), e => Assert.Equal(Engine.EngineState.Off, e.CurrentEngineState));
		Assert.NotEmpty(Named("Explosion(Clone)"));
		Assert.True(Named("Flame(Clone)").Length >= 2);
		Assert.False(shadow.gameObject.activeSelf);
		Assert.False(Creator.missionCompletedText.activeSelf);
		Run(3.6f);
		// Counting Touch's 0.2 s, the scene is still CenaBoeing at 3.8 s and has changed by 4.2 s.
		Assert.Equal("CenaBoeing", Application.loadedLevelName);
		Run(0.4f);
		Assert.NotEqual("CenaBoeing", Application.loadedLevelName);

		plane = Fly(AircraftInfo.C172, 2);
		Run(5.1f);   // the floor check starts after 5 s
		float runwayHeight = Runway("LFPO_26").position.y;
		plane.rigidbody.velocity = Vector3.zero;
		plane.transform.position = new Vector3(0, runwayHeight - 2.5f, 0);
		Run(0.3f);
		// 2.5 m under the runway is tolerated and 3.5 m is not, so the floor limit lies between
		// them.
		Assert.False(plane.rigidbody.isKinematic);
		plane.transform.position = new Vector3(0, runwayHeight - 3.5f, 0);
		Run(0.3f);
		Assert.True(plane.rigidbody.isKinematic);
		Assert.True(Scenes.RunUntil(() => Application.loadedLevelName != "CenaBoeing", 4.1f));
		NoErrors();
	}

	[Fact]
	public void TouchdownIsALandingOnlyWithWheelsDownUnderTheSpeedLimitAndBankedUnder12Degrees() {
		// C172 limit: engines' force 2000 * 2 / (mass 1000 / 10) * 1.5 = 60 kt, about 30.9 m/s.
		var cases = new (bool grounded, float speed, float bank, bool landing)[] {
			(true, 29f, 0f, true), (false, 20f, 0f, false), (true, 32f, 0f, false),
			(true, 20f, 349f, true), (true, 20f, 12f, false), (true, 20f, 348f, false),
		};
		foreach (var c in cases) {
			Aircraft plane = Fly(AircraftInfo.C172, 2);
			Run(0.3f);
			// Only log lines after this touch are searched, so an earlier case's lines cannot
			// count.
			int logStart = Host.Log.Count;
			Touch(plane, "LFPO_26", c.grounded, c.speed, c.bank);
			Assert.Equal(!c.landing, plane.rigidbody.isKinematic);
			Assert.Equal(c.landing, Host.Log.Skip(logStart).Any(l => l.StartsWith("checkMissionCompleted")));
		}
		NoErrors();
	}

	[Fact]
	public void EmergencyMissionStopsAnEngineOnceWithinTheFilesPercentageOfTheRoute() {
		Aircraft plane = Fly(AircraftInfo.C172, 3);   // LFPO_24 -> LFPG_27R, engine fire within 50 % of the route
		MissionCreator creator = Creator;
		Assert.Single(Named("LFPO_Astar(Clone)"));
		Engine engine = plane.GetComponentInChildren<Engine>();
		// At 0.52 of the way from landingPosition the engine keeps running. At 0.48 it stops after
		// 2 s, and exactly one flame attaches to the aircraft, on engine index 0.
		plane.transform.position = Vector3.Lerp(creator.landingPosition, creator.takeoffPosition, 0.52f);
		Run(2.1f);
		Assert.Equal(Engine.EngineState.Running, engine.CurrentEngineState);
		Assert.Empty(Named("FlameOnBirdColision(Clone)"));
		plane.transform.position = Vector3.Lerp(creator.landingPosition, creator.takeoffPosition, 0.48f);
		Run(2f);
		Assert.Equal(Engine.EngineState.Off, engine.CurrentEngineState);
		Assert.Equal(0, ThrottleController.indiceOnFire);
		Assert.Same(plane.transform, Named("FlameOnBirdColision(Clone)").Single().transform.parent);
		NoErrors();
	}

	[Fact]
	public void WaypointsMissionPutsATurningRingOnEachWaypoint() {
		Fly(AircraftInfo.C172, 4);
		Run(1);
		GameObject[] rings = Named("WaypointRing(Clone)");
		Assert.Equal(3, rings.Length);
		Vector3 stade;
		Mission.GetRealWorldPoint(out stade, 48.92450f, 2.36020f);
		stade.y = 450;
		GameObject ring = rings.Single(r => Near(stade, r.transform.position));
		float yaw = ring.transform.eulerAngles.y;
		Run(2.5f);   // a turn every 10 s
		// A full turn every 10 s is 36° a second, so 2.5 s turns the ring about 90°.
		Assert.InRange(Mathf.DeltaAngle(yaw, ring.transform.eulerAngles.y), 88f, 92f);
		// A waypoints mission leaves the GPS route empty.
		Assert.Empty(NewApproachingVector.lstGPSPoints);
		NoErrors();
	}

	[Fact]
	public void MissionFileEntriesWithoutThreePartsGiveDefaultWaypointsAndTheFilesAngleSetsTheHeading() {
		string resources = Path.Combine(persistent, "Resources");
		Directory.CreateDirectory(Path.Combine(resources, "Mission", "C172"));
		File.WriteAllText(Path.Combine(resources, "Mission", "C172", "Mission_12.txt"),
			"text=T\ntype=NORMAL\nhour=09:00\ndeparture=LFPG_27L\narrival=LFPO_26\nevent=0\nwaypoints=48.9,2.4,300;48.8;1,2,3,4\nangle=45");
		Host.SetFolders(resources, "src/StreamingAssets", persistent);

		Mission mission = MissionCreator.loadMission(AircraftInfo.C172, 12);
		Assert.Equal("normal", mission.missionType);
		Vector3 first;
		Mission.GetRealWorldPoint(out first, 48.9f, 2.4f);
		first.y = 300;
		Assert.Equal(new[] { first, Vector3.zero, Vector3.zero }, mission.waypoints.Cast<MissionWaypoint>().Select(w => w.position));
		// Index 11 has no file, so loading it gives null.
		Assert.Null(MissionCreator.loadMission(AircraftInfo.C172, 11));

		Assert.Equal(45f, Fly(AircraftInfo.C172, 12).transform.eulerAngles.y, 2);
	}

	[Fact]
	public void ATouchdownWithNoMissionCreatorLeavesLaterCollisionsJudged() {
		Aircraft plane = Fly(AircraftInfo.C172, 2);
		Run(0.3f);
		Creator.gameObject.SetActive(false);
		// With the MissionCreator inactive, a wheels-down touch does not freeze the aircraft. A
		// later crash touch is still judged and freezes it.
		Touch(plane, "LFPO_26", true, 20, 0);
		Assert.False(plane.rigidbody.isKinematic);
		Touch(plane, "LFPO_26", false, 20, 0);
		Assert.True(plane.rigidbody.isKinematic);
	}
}
