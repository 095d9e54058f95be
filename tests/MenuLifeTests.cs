/*
 * Exercises the menu scene's moving parts: camera shot sequences, the NPC aircraft's laps and the
 * terminal spawner. Shot sequences are checked through the "Sequence: ... shot" lines the player
 * logs, and that log grows through a test for the Shots helper to parse. The NPC runs by frames,
 * each followed by the host's physics step. Scene tests open Splash, then MainMenu for one frame.
 * The sequence tests instead build Sequence objects directly and run them hidden, so no camera is
 * needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu scene's life: the camera's shots around the aircraft shown, the NPC aircraft's laps, the terminal's aircraft.
public class MenuLifeTests : GameTest {

	/// <summary>
	/// No wait for the fade: one frame is enough for the scene's objects to exist.
	/// </summary>
	static void OpenMenu() {
		LoadSplash();
		Host.LoadLevel("MainMenu");
		Host.Step();
	}

	/// <summary>
	/// Takes the last space-separated word of each "Sequence: " log line, which is the shot's name.
	/// </summary>
	static List<string> Shots() { return Host.Log.Where(l => l.StartsWith("Sequence: ")).Select(l => l.Substring(l.LastIndexOf(' ') + 1)).ToList(); }

	static NPCController Npc { get { return UnityEngine.Object.FindObjectOfType<NPCController>(); } }

	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	// Frames, each followed by what Unity's physics does for the NPC aircraft (gravity, the ground, the spawn-point triggers).
	static bool RunUntil(Func<bool> done, float seconds) {
		// Physics runs inside the condition, so each frame of RunUntil is followed by one physics
		// step before done is checked.
		return Scenes.RunUntil(() => { Scenes.Physics(); return done(); }, seconds);
	}

	// ---- camera animations

	[Fact]
	public void MenuCameraPlaysTheShownAircraftsShotsInTurnEachForItsTime() {
		OpenMenu();
		List<float> starts = new List<float>();
		// Steps one frame at a time and notes Time.time whenever a new shot line appears, until
		// four shots have started or 40 seconds pass.
		while (starts.Count < 4 && Time.time < 40) {
			int shots = Shots().Count;
			Host.Step();
			if (Shots().Count > shots) starts.Add(Time.time);
		}
		Assert.Equal(new[] { "Orbit", "Front", "Flyby", "Orbit" }, Shots());
		// The gaps between starts are the shots' lengths: Orbit 8 s, Front 6 s and Flyby 6 s,
		// rounded to a tenth to absorb frame steps.
		Assert.Equal(new[] { 8.0, 6.0, 6.0 }, new[] { starts[1] - starts[0], starts[2] - starts[1], starts[3] - starts[2] }.Select(t => Math.Round(t, 1)));

		// The orbit turns Center at 12 degrees a second with the camera on its Pivot, looking at CameraTarget.
		Transform camera = GameObject.Find("Main Camera").transform, pivots = MainMenuController.GetCurrentAircraft().transform.Find("PivotCameras");
		Transform center = pivots.Find("Center");
		// During the orbit the camera is parented to Center's Pivot, so turning Center carries it
		// along.
		Assert.Same(center.Find("Pivot"), camera.parent);
		float turned = center.localEulerAngles.y;
		Run(2);
		// Two seconds at 12 degrees a second turn Center by 24 degrees; the precision given is 0
		// decimal places.
		Assert.Equal(24f, center.localEulerAngles.y - turned, 0);
		Assert.True(Vector3.Angle(camera.forward, pivots.Find("CameraTarget").position - camera.position) < 0.5f);

		// Hidden, the next shot runs its clock without moving the camera; ChangeTarget shows it.
		CameraAnimator.HideAllCameraFromView();
		// The fourth shot, an 8-second Orbit, has already run for 2 seconds, so the fifth starts 6
		// seconds on, within the 7 allowed.
		Assert.True(Scenes.RunUntil(() => Shots().Count == 5, 7));
		Vector3 still = camera.position;
		Run(1);
		Assert.Equal(still, camera.position);
		CameraAnimationPlayer player = GameObject.Find("CameraAnimationPlayer").GetComponent<CameraAnimationPlayer>();
		Assert.True(player.ChangeTarget(AircraftInfo.C172));
		// ChangeTarget returns true and puts the camera at (6, 2, 16) in Center's space.
		Assert.True(Vector3.Distance(center.TransformPoint(new Vector3(6, 2, 16)), camera.position) < 0.01f);

		Sequence sequence = CameraAnimator.instance.GetSequence(AircraftInfo.C172);
		// ResetAnimation rewinds the sequence to index 0 and clears the played flag on every
		// pivot.
		player.ResetAnimation(AircraftInfo.C172);
		Assert.Equal(0, sequence.animationIndex);
		Assert.DoesNotContain(sequence.listOfCameraPivots, p => p.played);
	}

	// The next shot: the list wraps; a played shot that does not repeat is skipped; with none left there is none.
	[Theory]
	[InlineData("ABC", "", "A B C A B")]
	[InlineData("ABC", "A", "A B C B C")]
	[InlineData("ABC", "ABC", "A B C")]
	public void SequenceChoosesTheNextShot(string pivots, string once, string expected) {
		Sequence sequence = new Sequence { sequenceName = "S", eventChangeCameraTarget = new GameObject("Target"), eventChangeCameraTargetFunction = "None", hideFromView = true };
		foreach (char c in pivots) sequence.listOfCameraPivots.Add(new CameraPivot { pivotName = c.ToString(), repeateThisPoint = !once.Contains(c) });
		// Five requests are made. With A played once, after A B C the list wraps past A to B and
		// C. With every shot played once, the last two requests log nothing.
		for (int i = 0; i < 5; i++) sequence.RunNextAnimationWithCamera(null, 1);
		Assert.Equal(expected, string.Join(" ", Shots()));
	}

	[Fact]
	public void SequenceEditsItsShotList() {
		Sequence sequence = new Sequence();
		for (int i = 0; i < 3; i++) sequence.AddCameraPivot();
		CameraPivot[] p = sequence.listOfCameraPivots.ToArray();
		// Starting from 0 1 2: 2 up gives 0 2 1, 0 down gives 2 0 1, 2 up again is already first,
		// and 1 down is already last, so both of those moves change nothing.
		sequence.MoveUp(p[2]);
		sequence.MoveDown(p[0]);
		sequence.MoveUp(p[2]);
		sequence.MoveDown(p[1]);
		Assert.Equal(new[] { p[2], p[0], p[1] }, sequence.listOfCameraPivots);
		// Deleting removes the given pivot and keeps the others in order.
		sequence.DeleteCameraPivot(p[0]);
		Assert.Equal(new[] { p[2], p[1] }, sequence.listOfCameraPivots);
	}

	// ---- NPC traffic

	[Fact]
	public void NpcLandsTaxisInWaitsTaxisOutTakesOffAndStartsOverAtSpawnPoint1() {
		OpenMenu();
		NPCController npc = Npc;
		GameObject go = npc.gameObject;
		// The gear is read from the Gear clip on the A320 model: the sign of speed gives its
		// direction, and normalizedTime 0 or 1 gives which end it has reached.
		AnimationState gear = go.transform.Find("Model/A320_Model").GetComponent<Animation>()["Gear"];
		// Gives the current path's name, or null when there is no follow component or no path, as
		// while parked.
		Func<string> path = () => { NPCPathFollow f = go.GetComponent<NPCPathFollow>(); return f == null || f.npcPath == null ? null : f.npcPath.name; };

		// Trigger 01 opens the gear on the approach; on the runway, SpawnPoint_2 starts the landing taxi.
		Assert.True(RunUntil(() => path() == "NPCPath_A320_Landing", 30));
		Assert.True(gear.normalizedTime == 0 && gear.speed < 0);
		// The landing taxi starts within 15 units of SpawnPoint_2 with y exactly 0, on the ground.
		Assert.True(Vector3.Distance(At("SpawnPoint_2"), go.transform.position) < 15 && go.transform.position.y == 0);

		Assert.True(RunUntil(() => path() == null, 60));
		// The landing taxi ends within 6.5 units of its WayPoint_12.
		Assert.True(Vector3.Distance(At("NPCPath_A320_Landing/WayPoint_12"), go.transform.position) < 6.5f);
		float parked = Time.time;
		Assert.True(RunUntil(() => path() != null, 60));
		// The aircraft stays parked for 50 seconds, give or take a tenth, before the takeoff taxi
		// begins.
		Assert.InRange(Time.time - parked, 49.9f, 50.1f);
		Assert.Equal("NPCPath_A320_Takeoff", path());
		Assert.Equal(NPCController.Status.taxing_taking_off, npc.status);

		Assert.True(RunUntil(() => npc.status == NPCController.Status.taking_off, 80));
		// The status turns to taking_off at takeoff waypoint 23, and the aircraft leaves the
		// ground within the next minute.
		Assert.True(Vector3.Distance(At("NPCPath_A320_Takeoff/WayPoint_23"), go.transform.position) < 6.5f);
		Assert.True(RunUntil(() => go.transform.position.y > 0.01f, 60));
		float airborne = Time.time;
		// The gear clip runs forward to its end within 7 seconds of lift-off.
		Assert.True(RunUntil(() => gear.normalizedTime == 1 && gear.speed > 0, 7));

		Assert.True(RunUntil(() => npc.status == NPCController.Status.landing, 25));
		Assert.InRange(Time.time - airborne, 19.9f, 20.1f);
		// Twenty seconds after lift-off the aircraft is put back exactly at SpawnPoint_1 with
		// status landing, which starts the lap again.
		Assert.Equal(At("SpawnPoint_1"), go.transform.position);
		NoErrors("OnChangeCamera");
	}

	// Each spawn-point trigger starts its path at its index; from 05 on it is the takeoff path.
	[Theory]
	[InlineData("02", "Landing", 0)]
	[InlineData("03", "Landing", 6)]
	[InlineData("04", "Landing", 11)]
	[InlineData("05", "Takeoff", 15)]
	[InlineData("06", "Takeoff", 22)]
	[InlineData("07", "Takeoff", 11)]
	[InlineData("08", "Takeoff", 7)]
	[InlineData("13", "Takeoff", 0)]
	[InlineData("17", "Takeoff", 11)]
	public void SpawnPointTriggerStartsItsPathAtItsIndex(string trigger, string path, int index) {
		OpenMenu();
		// Sends the trigger message as if the NPC had reached that spawn point, with the NPC's
		// object as the argument.
		GameObject.Find("MainMenu").SendMessage("OnTriggerSpawnPoint_" + trigger, Npc.gameObject);
		NPCPathFollow follow = Npc.GetComponent<NPCPathFollow>();
		Assert.Equal("NPCPath_A320_" + path, follow.npcPath.name);
		Assert.Equal(index, follow.startPoint);
		// The follow's callback name is EndPath plus the path kind.
		Assert.Equal("EndPath" + path, follow.eventTargetFuncstion);
	}

	// NPCPath holds WayPoint_1..N in order; the follow goes to each from its start point, then calls back.
	[Fact]
	public void PathFollowGoesToEachWayPointFromItsStartThenCallsBack() {
		OpenMenu();
		NPCController npc = Npc;
		NPCPath path = GameObject.Find("NPCPath_A320_Takeoff").GetComponent<NPCPath>();
		// The takeoff path holds WayPoint_1 to WayPoint_23 in that order.
		Assert.Equal(Enumerable.Range(1, 23).Select(i => "WayPoint_" + i), path.arrayOfWayPoint.Cast<WayPoint>().Select(w => w.name));

		npc.status = NPCController.Status.taxing_taking_off;
		// The start index is zero-based, so index 8 is WayPoint_9.
		npc.StartPathFollow(8);
		List<string> reached = new List<string>();
		// Each frame records any waypoint within 6 units that has not been seen yet. The loop ends
		// when the follow component is gone at the path's end, or at 60 seconds.
		while (npc.GetComponent<NPCPathFollow>() != null && Time.time < 60) {
			Host.Step();
			foreach (WayPoint w in path.arrayOfWayPoint) {
				if (Vector3.Distance(w.transform.position, npc.transform.position) <= 6 && !reached.Contains(w.name)) reached.Add(w.name);
			}
		}
		// From index 8 the aircraft passes WayPoint_9 to WayPoint_23, 15 points in order, and the
		// end of the path leaves the status at taking_off.
		Assert.Equal(Enumerable.Range(9, 15).Select(i => "WayPoint_" + i), reached);
		Assert.Equal(NPCController.Status.taking_off, npc.status);
	}

	// ---- terminal spawn

	[Fact]
	public void SpawnAircraftPutsThePrefabAtItsPointUnderItsNameStrippedOfItsFlightParts() {
		OpenMenu();
		TerminalSpawnController terminal = GameObject.Find("MainMenu").GetComponent<TerminalSpawnController>();
		GameObject aircraft = terminal.SpawnAircraft(AircraftInfo.B747);
		Host.Step();
		Transform point = GameObject.Find("SpawnPoint_B747").transform;
		Assert.Equal(AircraftInfo.B747, aircraft.name);
		Assert.Equal(point.position, aircraft.transform.position);
		Assert.Equal(point.eulerAngles, aircraft.transform.eulerAngles);
		Assert.True(aircraft.rigidbody.isKinematic);
		Type[] gone = { typeof(Aircraft), typeof(WindAudio), typeof(ExplosionManager), typeof(CenterOfGravity), typeof(AirSpeed), typeof(AltimeterScript),
			typeof(VerticalSpeed), typeof(HorizonMeter), typeof(BreakAircraft), typeof(RMPEngine), typeof(RotatingWheels), typeof(VelocityCam) };
		// The copy lacks every flight component in this list; Wing, ControlSurface and
		// HeadingScript remain but are all disabled, and Lights and Shadow are hidden.
		Assert.DoesNotContain(aircraft.GetComponentsInChildren<MonoBehaviour>(), c => gone.Contains(c.GetType()));
		Assert.DoesNotContain(aircraft.GetComponentsInChildren<Wing>(), w => w.enabled);
		Assert.DoesNotContain(aircraft.GetComponentsInChildren<ControlSurface>(), c => c.enabled);
		Assert.False(aircraft.GetComponent<HeadingScript>().enabled);
		Assert.False(aircraft.transform.Find("Model/Lights").gameObject.activeSelf || aircraft.transform.Find("Model/Shadow").gameObject.activeSelf);

		GameObject container = new GameObject("Terminal");
		// Spawn points are added in the order 3, 1, 2.
		foreach (int i in new[] { 3, 1, 2 }) Scenes.Obj("SpawnPoint_" + i, container).AddComponent<TerminalSpawnPoint>();
		terminal.LoadSpawnPoints(container.transform);
		// LoadSpawnPoints lists them in the order 1, 2, 3, whatever order they were added in.
		Assert.Equal(new[] { "SpawnPoint_1", "SpawnPoint_2", "SpawnPoint_3" }, terminal.listOfTerminalSpawnPoint.Select(p => p.name));
	}
}
