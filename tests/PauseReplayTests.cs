using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class PauseReplayTests : GameTest {
	static PauseController Pause { get { return Object.FindObjectOfType<PauseController>(); } }
	static ReplayManager Replay { get { return ReplayManager.sharedInstance(); } }
	static bool Frozen { get { return Time.timeScale == 0 && AudioListener.pause; } }

	static Aircraft Fly(int mission, int controllerType) {
		LoadFlight(AircraftInfo.C172, mission, controllerType);
		Assert.True(Scenes.RunUntil(() => Plane != null, 10));
		Host.Step(10);
		return Plane;
	}

	// The C172 of mission 1 skips the taxi and takes off with the throttle slider full, recorded with one gear change
	// (a second request while the gear moves is dropped). The throttle controller starts the recording once the throttle opens.
	int recordedFrom;

	Aircraft RecordFlight(float seconds) {
		Aircraft aircraft = Fly(1, 1);
		Press("k", 1);
		Scenes.Slide("ThrottleSlider", "Throttle", 1);
		recordedFrom = Host.Frame;
		Host.Step(6);
		GearControl.changeState = true;
		Host.Step();
		GearControl.changeState = true;
		Run(seconds);
		return aircraft;
	}

	string ChunkPath(string suffix) { return Path.Combine(persistent, AircraftInfo.C172 + 1 + suffix + ".dat"); }

	// A chunk file as the layout says: an int count, then x, y, z, euler x, y, z, speed (floats) and the gear flag (int).
	List<Sample> ReadChunk(int index) {
		List<Sample> samples = new List<Sample>();
		using (BinaryReader reader = new BinaryReader(File.OpenRead(ChunkPath("_" + index)))) {
			for (int count = reader.ReadInt32(); count > 0; count--) {
				Vector3 position = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
				Vector3 angles = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
				samples.Add(new Sample(position, angles, reader.ReadSingle(), reader.ReadInt32()));
			}
			Assert.Equal(reader.BaseStream.Length, reader.BaseStream.Position);
		}
		return samples;
	}

	// The recorded flight's mission ends, as SKIP after landing ends it.
	static void EndMission() { Object.FindObjectOfType<MissionCreator>().endMission(); }

	[Fact]
	public void PauseButtonFreezesTheFlightResumeUndoesItAndExitKeepsTheControlTypeButNotThePause() {
		Fly(0, 0);
		// The saved accelerometer control: no stick, and the flight waits frozen for a calibration.
		Assert.True(Pause.labelAccelerometer.enabled && !Pause.labelVirtualJoystick.enabled);
		Assert.False(Pause.mancheBkg.enabled || Pause.mancheLever.enabled);
		Assert.True(Frozen && Shown("ButtonCalibrate"));
		Scenes.Click("ButtonCalibrate");

		Scenes.Click("ButtonPause");
		float time = Time.time;
		Host.Step(30);
		Assert.Equal(time, Time.time);
		Assert.True(Pause.pauseMenu.activeSelf && PauseController.isPaused && Frozen);
		Assert.False(Shown("Minimap") || AdController.bannerShown);
		Scenes.Click("ButtonChangeControl");
		Assert.Equal(1, PlayerPrefs.GetInt("CONTROLLER_TYPE"));
		Assert.True(Pause.labelVirtualJoystick.enabled && !Pause.labelAccelerometer.enabled);
		Assert.False(Pause.mancheBkg.enabled);

		// A switch to the stick resumes at once and shows it.
		Scenes.Click("ButtonResume");
		Assert.False(Pause.pauseMenu.activeSelf || PauseController.isPaused || AudioListener.pause);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown("Minimap") && Pause.mancheBkg.enabled && Pause.mancheLever.enabled && AdController.bannerShown);

		Scenes.Click("ButtonPause");
		Scenes.Click("ButtonExit");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("MainMenu", PlayerPrefs.GetString("TO_LOAD"));
		Assert.True(Scenes.RunUntil(() => Application.loadedLevelName == "MainMenu", 30));

		// The next flight starts unpaused: its first P pauses.
		Host.LoadLevel("CenaBoeing");
		Host.Step(30);
		Assert.True(Pause.labelVirtualJoystick.enabled && Pause.mancheBkg.enabled && Pause.mancheLever.enabled);
		Assert.False(Frozen || Shown("ButtonCalibrate"));
		Press("p", 1);
		Assert.True(PauseController.isPaused && Frozen);
		NoErrors();
	}

	[Fact]
	public void SwitchToTheAccelerometerKeepsTheFlightFrozenUntilRecalibrated() {
		Fly(0, 1);
		Assert.False(Frozen || Shown("ButtonCalibrate"));
		Scenes.Click("ButtonPause");
		Scenes.Click("ButtonChangeControl");
		Assert.Equal(0, PlayerPrefs.GetInt("CONTROLLER_TYPE"));
		Scenes.Click("ButtonResume");
		Assert.False(Pause.pauseMenu.activeSelf || Pause.mancheBkg.enabled);
		Assert.True(Frozen && PauseController.isPaused && Shown("ButtonCalibrate") && Shown("Minimap"));

		Host.Acceleration = new Vector3(0.2f, -0.6f, -0.75f);
		Scenes.Click("ButtonCalibrate");
		Assert.Equal(Host.Acceleration, CalibrationManager.neutral);
		Assert.False(Frozen || PauseController.isPaused || Shown("ButtonCalibrate"));
		Assert.True(AdController.bannerShown);
		NoErrors();
	}

	[Fact]
	public void PauseKeyTogglesButPausesAgainOnlyAfterFiveFramesSinceItsLastToggle() {
		Fly(0, 1);
		// The pause flag is static: the menu's resume sets it back from what an earlier test left.
		Scenes.Click("ButtonPause");
		Scenes.Click("ButtonResume");
		Host.Step(10);
		Press("p", 1);
		Assert.True(PauseController.isPaused && Frozen);
		Press("p", 1);
		Assert.False(PauseController.isPaused || Frozen);
		Press("p", 1);
		Assert.False(PauseController.isPaused);
		Press("p", 1);
		Assert.False(PauseController.isPaused);
		Press("p", 1);
		Assert.True(PauseController.isPaused && Frozen);
		NoErrors();
	}

	[Fact]
	public void ReplayScreenPlaysTheRecordedFlightAndItsButtonsPauseAndResume() {
		Aircraft aircraft = RecordFlight(8);
		EndMission();
		Assert.False(Shown("Instruments") || Shown("Controls") || Shown("Minimap"));
		Assert.True(Shown("ReplayCamera") && aircraft.rigidbody.isKinematic);
		List<Sample> samples = ReadChunk(0);
		Transform t = aircraft.transform;

		// The gear flips, and the propeller follows the recorded speed, at the sample that holds the flag.
		int flag = samples.FindIndex(s => s.landingGear == 1);
		Assert.False(GearControl.gearDown);
		Assert.True(Scenes.RunUntil(() => GearControl.animating, 2));
		Assert.Equal(samples[flag].getPosition(), t.position);
		PropelerController propeller = aircraft.GetComponentInChildren<PropelerController>();
		Assert.Equal(Mathf.Min(samples[flag].speed / 5, 0.7f), propeller.propelerFast.color.a, 4);
		Assert.Equal(0.9f - samples[flag].speed / 5, propeller.propeler.color.a, 4);
		Assert.True(Scenes.RunUntil(() => GearControl.gearDown, 3));

		Scenes.Tap(Replay.buttonPause);
		Assert.True(AudioListener.pause);
		Assert.False(Shown("ClickSound(Clone)"));
		Vector3 held = t.position;
		Host.Step(30);
		Assert.Equal(held, t.position);
		int pausedAt = samples.FindIndex(s => s.getPosition() == held);

		// Play goes on from the paused sample, with a click.
		Scenes.Tap(Replay.buttonPlay);
		Assert.True(Shown("ClickSound(Clone)"));
		Assert.False(AudioListener.pause);
		Assert.True(Scenes.RunUntil(() => t.position != held, 1));
		Assert.Equal(pausedAt + 1, samples.FindIndex(s => s.getPosition() == t.position));

		// Backward starts from the end of the loaded chunk.
		Replay.setAction(ReplayManager.Action.play_backward);
		Assert.True(Scenes.RunUntil(() => t.position == samples[samples.Count - 1].getPosition(), 1));
		Assert.True(Scenes.RunUntil(() => t.position == samples[samples.Count - 2].getPosition(), 1));
		NoErrors();
	}

	[Fact]
	public void ChunkFilesHoldAtMost1500SamplesEachAsRecordedUnderTheMissionName() {
		Aircraft aircraft = RecordFlight(65);
		Vector3 end = aircraft.transform.position;
		int steps = Host.Frame - recordedFrom;
		EndMission();

		Assert.Equal(4 + 1500 * 32, new FileInfo(ChunkPath("_0")).Length);
		Assert.Equal(0, new FileInfo(ChunkPath("")).Length);
		Assert.False(File.Exists(ChunkPath("_2")));
		Assert.True(ReplayManager.isReplayAvailable(AircraftInfo.C172, 1));
		Assert.False(ReplayManager.isReplayAvailable(AircraftInfo.C172, 0));

		List<Sample> samples = ReadChunk(0);
		samples.AddRange(ReadChunk(1));
		Assert.Single(samples.FindAll(s => s.landingGear != 0));
		Assert.True(Vector3.Distance(samples[samples.Count - 1].getPosition(), end) < 10);
		// One sample each second physics step (the host runs one a frame), in order: west along the runway, then climbing.
		Assert.InRange(samples.Count, steps / 2 - 1, steps / 2 + 1);
		for (int i = 1; i < samples.Count; i++) {
			Assert.True(samples[i].x <= samples[i - 1].x && samples[i].y >= samples[i - 1].y && samples[i].speed >= samples[i - 1].speed);
		}

		// A new recording removes the old one.
		Replay.setAction(ReplayManager.Action.record);
		Assert.False(File.Exists(ChunkPath("_0")) || File.Exists(ChunkPath("_1")) || File.Exists(ChunkPath("")));
		NoErrors();
	}

	[Fact]
	public void PlayForwardCrossesIntoTheNextChunkAndBackwardStaysInTheLoadedOne() {
		Aircraft aircraft = RecordFlight(65);
		EndMission();
		List<Sample> first = ReadChunk(0), second = ReadChunk(1);
		Transform t = aircraft.transform;

		Assert.True(Scenes.RunUntil(() => t.position == first[first.Count - 1].getPosition(), 70));
		Assert.True(Scenes.RunUntil(() => t.position != first[first.Count - 1].getPosition(), 1));
		Assert.Equal(second[0].getPosition(), t.position);
		Host.Step(20);

		Replay.setAction(ReplayManager.Action.play_backward);
		Assert.True(Scenes.RunUntil(() => t.position == second[second.Count - 1].getPosition(), 1));
		Assert.True(Scenes.RunUntil(() => t.position == second[0].getPosition(), 20));
		Host.Step(30);
		Assert.Equal(second[0].getPosition(), t.position);

		// Play after the end starts the whole replay again, from the first chunk.
		Scenes.Tap(Replay.buttonPlay);
		Assert.True(Scenes.RunUntil(() => t.position == first[0].getPosition(), 1));
		NoErrors();
	}

	[Fact]
	public void SpeedButtonCyclesOneToFourSkippingSamplesAndPlayDuringPlaySetsItBackToOne() {
		Host.Platform = RuntimePlatform.Android;
		Aircraft aircraft = RecordFlight(10);
		EndMission();
		List<Sample> samples = ReadChunk(0);
		Transform t = aircraft.transform;
		Host.Step(30);

		List<string> labels = new List<string>();
		for (int i = 0; i < 4; i++) {
			Scenes.Tap(Replay.buttonSpeed, true);
			labels.Add(Replay.labelReplay.text);
		}
		Assert.Equal(new[] { "Replay 2x", "Replay 3x", "Replay 4x", "Replay" }, labels);
		Scenes.Tap(Replay.buttonSpeed, true);
		Scenes.Tap(Replay.buttonSpeed, true);
		Assert.Equal("Replay 3x", Replay.labelReplay.text);

		// Each replay step moves on by the speed (the step already taken keeps the old one): 3 samples, then 1 once play is pressed again.
		System.Func<int> at = () => samples.FindIndex(s => s.getPosition() == t.position);
		foreach (int step in new[] { 3, 1 }) {
			int index = at();
			Assert.True(Scenes.RunUntil(() => at() != index, 1));
			index = at();
			Assert.True(Scenes.RunUntil(() => at() != index, 1));
			Assert.Equal(index + step, at());
			Scenes.Tap(Replay.buttonPlay, true);
		}
		Assert.Equal("Replay", Replay.labelReplay.text);
		NoErrors();
	}
}
