/*
 * Drives the flight scene's cockpit through the test host and checks what the aircraft and its
 * instruments do. Each test loads a flight with Fly (LoadFlight, then 60 frames, one second) and
 * feeds input through Host keys, axes, touches and acceleration, or through Scenes slider moves
 * and clicks. It then steps frames and reads engine throttles, control-surface inputs, button
 * sprites, camera states, gauge angles or PAPI lights. Frame counts below are therefore also
 * times: 120 frames is 2 s.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class CockpitTests : GameTest {

	// The flight scene with the aircraft saved by the menu, flown with the on-screen stick; one second in.
	static Aircraft Fly(string aircraft) {
		LoadFlight(aircraft, 0, 1);
		Host.Step(60);
		return Plane;
	}

	static GameObject G(string name) { return GameObject.Find(name); }
	static T C<T>(string name) where T : Component { return G(name).GetComponent<T>(); }
	// The slider moved as NGUI does, then one frame.
	static void Slide(string slider, string receiver, float value) { Scenes.Slide(slider, receiver, value); Host.Step(); }
	/// <summary>
	/// One input per Engine under the aircraft, in GetComponentsInChildren order; the B747 gives
	/// four, so the throttle arrays below have four entries.
	/// </summary>
	static float[] Throttles(Aircraft a) { return a.GetComponentsInChildren<Engine>().Select(e => e.ThrottleController.GetInputMinusOneToOne()).ToArray(); }
	/// <summary>
	/// Reads the input of the ControlSurface at Dynamics/&lt;surface&gt;; a name missing there
	/// makes Find return null and this call throw a NullReferenceException.
	/// </summary>
	static float Surface(Aircraft a, string surface) { return a.transform.Find("Dynamics/" + surface).GetComponent<ControlSurface>().Controller.GetInputMinusOneToOne(); }
	/// <summary>
	/// A finger held and moving at (900, 50) every frame; with it the rudder slider's value takes
	/// effect, and without it the rudder recentres, as the second rudder test shows.
	/// </summary>
	static void HoldFinger() { Host.Touches = new[] { new Touch { position = new Vector2(900, 50), phase = TouchPhase.Moved } }; }

	[Fact]
	public void ThrottleSliderDrivesEveryEngineTheBarAndTheSpeed() {
		Aircraft a = Fly(AircraftInfo.B747);
		Slide("ThrottleSlider", "Throttle", 0.5f);
		Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.5f }, Throttles(a));
		// RPM is IdleRPM + (MaxRPM - IdleRPM) * power: 700 + 2000 * 0.5 = 1700.
		Assert.All(a.GetComponentsInChildren<Engine>(), e => { Assert.Equal(1700f, e.GetRPM()); Assert.Equal(0.5f, e.GetEnginePowerZeroToOne()); });
		Assert.Equal(0.55f, C<UISprite>("ThrottleBar").alpha, 3);
		// Four engines at half their push (2 m/s² in all at full) speed the 747 up by 1 m/s².
		Host.Step(300);
		// Knots back to m/s (divided by 1.94384), then divided by the time of the 300 fixed steps,
		// gives the mean acceleration, which must be 1 m/s² within 2%.
		Assert.InRange(a.GetAirspeedKnots() / 1.94384f / (300 * Time.fixedDeltaTime), 0.98f, 1.02f);
		NoErrors();
	}

	[Fact]
	public void ThrottleKeysForcedValueAndEngineOnFire() {
		Aircraft a = Fly(AircraftInfo.B747);
		UISlider slider = C<UISlider>("ThrottleSlider");
		// Keys 3 and 7 are held together for three frames and then released; the slider ends at
		// 0.7, and every engine follows it.
		Host.SetKey("3", true);
		Host.SetKey("7", true);
		Host.Step(3);
		Host.SetKey("3", false);
		Host.SetKey("7", false);
		Host.Step(3);
		Assert.Equal(0.7f, slider.value);
		Assert.All(Throttles(a), t => Assert.Equal(0.7f, t));
		Press("0");
		Assert.All(Throttles(a), t => Assert.Equal(1f, t));

		// A forced value reaches the slider and the engines once, and the game then clears it back
		// to 0.
		ThrottleController.forcedInput0to1 = 0.25f;
		Host.Step(3);
		Assert.Equal(0f, ThrottleController.forcedInput0to1);
		Assert.Equal(0.25f, slider.value);
		Assert.All(Throttles(a), t => Assert.Equal(0.25f, t));

		// Engine index 2 is held at the fire throttle 0.2 while the other engines take key 9's
		// 0.9.
		ThrottleController.indiceOnFire = 2;
		ThrottleController.forcedThrottleOnFire = 0.2f;
		Press("9");
		Assert.Equal(new[] { 0.9f, 0.9f, 0.2f, 0.9f }, Throttles(a));
		// The field is static, so it is put back, or later tests would still find an engine on
		// fire.
		ThrottleController.indiceOnFire = -1;
		NoErrors();
	}

	[Fact]
	public void RudderFollowsTheSliderOrTheYawAxisAndSteersTheNoseWheel() {
		Aircraft a = Fly(AircraftInfo.C172);
		Transform wheel = a.transform.Find("Model/FrontWheel");
		HoldFinger();
		Slide("Rudder", "Rudder", 0.9f);
		Host.Step(5);
		// The 0..1 slider maps to -1..1: 0.9 * 2 - 1 = 0.8. The nose wheel turns 35 degrees per
		// unit of input: 0.8 * 35 = 28.
		Assert.Equal(0.8f, Surface(a, "Rudder"), 4);
		Assert.Equal(28f, wheel.localEulerAngles.y, 2);

		Host.SetAxis("Yaw", -1);
		Host.Step(5);
		// The yaw axis overrides the slider and moves it to match: an input of -1 puts the slider
		// at 0 and the wheel at -35, read as 325.
		Assert.Equal(-1f, Surface(a, "Rudder"));
		Assert.Equal(0f, C<UISlider>("Rudder").value);
		Assert.Equal(325f, wheel.localEulerAngles.y, 2);
		NoErrors();
	}

	[Fact]
	public void RudderRecentresOnceHitCountRunsOutAndTheNoseWheelKeepsItsDeadBand() {
		Aircraft a = Fly(AircraftInfo.C172);
		Transform wheel = a.transform.Find("Model/FrontWheel");
		Slide("Rudder", "Rudder", 0.9f);
		Host.Step(5);
		// With no finger held the hit count stays 0, so the rudder returns to 0 and the slider to
		// its middle, 0.5.
		Assert.Equal(0, JoystickController.hitCount);
		Assert.Equal(0f, Surface(a, "Rudder"));
		Assert.Equal(0.5f, C<UISlider>("Rudder").value);

		HoldFinger();
		// Slider 0.64 gives input 0.28, inside the dead band, so the wheel stays at 0. Slider 0.65
		// gives 0.3, and 0.3 * 35 = 10.5. Slider 0.35 gives -10.5, read as 349.5. Slider 0.36 is
		// inside the band again, and 1 gives the full 35.
		foreach (var c in new[] { (0.64f, 0f), (0.65f, 10.5f), (0.35f, 349.5f), (0.36f, 0f), (1f, 35f) }) {
			Slide("Rudder", "Rudder", c.Item1);
			Host.Step(3);
			Assert.Equal(c.Item2, wheel.localEulerAngles.y, 2);
		}
		NoErrors();
	}

	[Fact]
	public void StickTakesTheTouchThenTheTiltFromTheCalibratedNeutral() {
		Aircraft a = Fly(AircraftInfo.C172);
		Host.Touches = new[] { new Touch { position = new Vector2(170, 80), phase = TouchPhase.Moved } };
		Host.Step(2);
		// A touch at (170, 80) gives half roll on both ailerons and full elevator, and the 60 x 60
		// lever image is centred on it: 170 - 30 = 140, 80 - 30 = 50.
		Assert.Equal(new[] { 0.5f, 0.5f, -1f }, new[] { Surface(a, "AileronLeft"), Surface(a, "AileronRight"), Surface(a, "Elevator") });
		Assert.Equal(new Rect(140, 50, 60, 60), C<GUITexture>("MancheLever").pixelInset);
		Host.Touches = new Touch[0];

		// Pause, change control and resume switch the stick to the accelerometer; calibrating
		// takes the present acceleration as neutral, so the elevator then reads 0.
		Scenes.Click("ButtonPause");
		Scenes.Click("ButtonChangeControl");
		Scenes.Click("ButtonResume");
		Host.Acceleration = new Vector3(0.1f, -0.3f, -0.9f);
		Scenes.Click("ButtonCalibrate");
		Host.Step(2);
		Assert.True(JoystickManche.usingAccelerometer);
		Assert.Equal(0f, Surface(a, "Elevator"));
		// Each axis moves 0.25 from the neutral (x from 0.1 to 0.35, y from -0.3 to -0.55), and
		// each yields an input of size 0.5: 0.5 on the aileron and -0.5 on the elevator.
		Host.Acceleration = new Vector3(0.35f, -0.55f, -0.9f);
		Host.Step(2);
		Assert.Equal(0.5f, Surface(a, "AileronLeft"), 4);
		Assert.Equal(-0.5f, Surface(a, "Elevator"), 4);
		NoErrors();
	}

	[Fact]
	public void GearDoorAndBrakeButtonsFollowTheSettledState() {
		Fly(AircraftInfo.C172);
		Assert.Null(G("ButtonLandingGear"));
		Assert.Null(G("ButtonOpenDoor"));

		Aircraft a = Fly(AircraftInfo.SPACEBUS);
		UISprite gear = C<UISprite>("ButtonLandingGear"), door = C<UISprite>("ButtonOpenDoor"), brake = C<UISprite>("ButtonBrake");
		// The gear sprite shows ON at once and turns OFF when the change settles, 120 frames
		// later; two clicks 30 frames apart end back at ON.
		Press("g");
		Assert.Equal("Button-Gear-ON", gear.spriteName);
		Host.Step(120);
		Assert.Equal("Button-Gear-OFF", gear.spriteName);
		Scenes.Click("ButtonLandingGear");
		Host.Step(30);
		Scenes.Click("ButtonLandingGear");
		Host.Step(120);
		Assert.Equal("Button-Gear-ON", gear.spriteName);

		Assert.Equal("Button-Open-ON", door.spriteName);
		Press("h");
		Host.Step(120);
		Assert.Equal("Button-Open-OFF", door.spriteName);

		// Braking for 50 frames (about 0.83 s) at 3 m/s² takes about 2.5 m/s off 30; once the
		// brake is released, the speed stays there.
		a.rigidbody.velocity = a.transform.forward * 30;
		Scenes.Click("ButtonBrake");
		Host.Step(50);
		Assert.Equal("Button-Brake-ON", brake.spriteName);
		Assert.InRange(a.rigidbody.velocity.magnitude, 26.5f, 27.5f);
		Scenes.Click("ButtonBrake");
		Host.Step(50);
		Assert.Equal("Button-Brake-OFF", brake.spriteName);
		Assert.InRange(a.rigidbody.velocity.magnitude, 26.5f, 27.5f);
		NoErrors();
	}

	static string Cameras(Aircraft a) {
		// Lists each camera as its name plus cameraIndex, with * after the one whose Camera is
		// enabled.
		return string.Join(" ", a.GetComponentsInChildren<AircraftCamera>().Select(c => c.name + c.cameraIndex + (c.GetComponent<Camera>().enabled ? "*" : "")));
	}

	[Fact]
	public void CamerasCycleCentreAndCorrectTheFlares() {
		Aircraft a = Fly(AircraftInfo.C172);
		Assert.Equal("CockpitCam0* ClearviewCam1 OrbitCam2 VelocityCam3", Cameras(a));
		// Key c and the camera button each move on by one camera, so from CockpitCam0 these two
		// steps reach OrbitCam2.
		Press("c");
		Scenes.Click("ButtonCamera");
		Assert.Equal("CockpitCam0 ClearviewCam1 OrbitCam2* VelocityCam3", Cameras(a));
		Transform orbit = a.transform.Find("Cameras/OrbitCam");
		orbit.localRotation = Quaternion.Euler(10, 40, 0);
		Scenes.Click("ButtonCenterView");
		Assert.Equal(Quaternion.identity, orbit.localRotation);

		CorrectLens lens = a.GetComponentInChildren<CorrectLens>();
		LensFlare flare = a.GetComponentInChildren<LensFlare>();
		Assert.Equal(1f, flare.brightness);
		Assert.Equal("FlareBig", flare.flare.name);
		orbit.localPosition = new Vector3(0, 0, -150);
		Press("c");
		Assert.Equal(18f / lens.distance, flare.brightness, 4);
		Assert.Equal("FlareSmall", flare.flare.name);
		orbit.GetComponent<Camera>().fieldOfView = 30;
		// This is the second press after OrbitCam2; the first went to VelocityCam3, and this one
		// wraps to CockpitCam0, where the flare is cleared to null.
		Press("c");
		Assert.Equal("CockpitCam0* ClearviewCam1 OrbitCam2 VelocityCam3", Cameras(a));
		Assert.Null(flare.flare);

		// The cockpit view left on does not outlive its flight: the Space Bus has none to centre.
		Fly(AircraftInfo.SPACEBUS);
		Scenes.Click("ButtonCenterView");
		NoErrors();
	}

	[Fact]
	public void CameraNumberingSkipsTheMissingKinds() {
		Aircraft a = Fly(AircraftInfo.SPACEBUS);
		// The Space Bus has no cockpit camera, so numbering starts at ClearviewCam0; three presses
		// go round all three cameras and back to the first.
		Assert.Equal("ClearviewCam0* OrbitCam1 VelocityCam2", Cameras(a));
		for (int i = 0; i < 3; i++) Press("c");
		Assert.Equal("ClearviewCam0* OrbitCam1 VelocityCam2", Cameras(a));
		NoErrors();
	}

	[Fact]
	public void CamerasSpawnedAfterTheFirstPollAreStillNumberedAndTurnedOn() {
		// A camera added after the controller has run for 10 frames, with a stale index of 3, is
		// renumbered 0 and switched on, being the only one.
		new GameObject("ChangeCamera").AddComponent<ChangeCameraController>();
		Host.Step(10);
		Camera camera = new GameObject("Orbit").AddComponent<Camera>();
		camera.enabled = false;
		camera.gameObject.AddComponent<OrbitCam>().cameraIndex = 3;
		Host.Step(10);
		Assert.True(camera.enabled);
		Assert.Equal(0, camera.GetComponent<OrbitCam>().cameraIndex);
	}

	[Fact]
	public void VerticalSpeedNeedlesClampAt2000Fpm() {
		Aircraft a = Fly(AircraftInfo.C172);
		// Kinematic, so Aircraft.FixedUpdate returns early and leaves each set velocity as it is.
		a.rigidbody.isKinematic = true;
		Transform cockpit = a.transform.Find("Model/CockpitPanel/VerticalSpeed"), needle = G("VerticalSpeedNeedle").transform;
		// 5 m/s is 5 * 196.85 = 984.25 fpm. The cockpit needle turns 984.25 / 2000 * 90 = 44.29
		// degrees, and the panel needle turns -984.25 / 2000 * 180 = -88.58, read as 271.42. 20
		// m/s (3937 fpm) clamps to 2000, giving 90 and 180; -20 m/s gives 270 and 180.
		foreach (var c in new[] { (5f, 44.29f, 271.42f), (-5f, 315.71f, 88.58f), (20f, 90f, 180f), (-20f, 270f, 180f) }) {
			a.rigidbody.velocity = new Vector3(0, c.Item1, 0);
			Host.Step(2);
			Assert.Equal(c.Item2, cockpit.localEulerAngles.y, 1);
			Assert.Equal(c.Item3, needle.localEulerAngles.z, 1);
		}
	}

	[Fact]
	public void GaugesAndCockpitLabelsFollowTheAircraft() {
		foreach (string name in new[] { AircraftInfo.C172, AircraftInfo.B747 }) {
			Aircraft a = Fly(name);
			a.rigidbody.isKinematic = true;
			// 100 knots forward is 51.44 m/s, which the label shows as 115 mph (* 2.237) and 185
			// km/h (* 3.6).
			a.rigidbody.velocity = a.transform.forward * (100 / 1.94384f);
			a.transform.eulerAngles = new Vector3(-30, 90, 20);
			Host.Step(6);
			Assert.InRange(Quaternion.Angle(Quaternion.Euler(300, 180, 0), G("HorizonBall").transform.localRotation), 0, 0.1f);
			Assert.Equal(340f, G("Horizon").transform.localEulerAngles.z, 2);
			Assert.Equal(350f, G("TurnAircraft").transform.localEulerAngles.y, 2);
			// The pointer moves 40 units for 45 degrees of bank, so a 20 degree bank gives about
			// 17.78.
			Assert.Equal(40f * 20 / 45, G("TurnPointer").transform.localPosition.x, 3);
			Transform ball = a.transform.Find("Model/CockpitPanel/Horizon/HorizonBall");
			// The C172's ball turns with the pitch, the B747's tape shifts by it.
			Assert.InRange(Quaternion.Angle(Quaternion.Euler(0, 340, name == AircraftInfo.C172 ? 330 : 0), ball.localRotation), 0, 0.1f);
			Assert.Equal(name == AircraftInfo.C172 ? 0f : 0.3f / 6, ball.localPosition.z, 4);

			Assert.Equal("Speed: 115mph/ 185kmh", C<UILabel>("LabelSpeed").text);
			Assert.True(C<UILabel>("LabelAltitude").enabled);
			Press("c");
			Host.Step(6);
			Assert.False(C<UILabel>("LabelSpeed").enabled);
		}
		NoErrors();
	}

	[Fact]
	public void PropellerExhaustsAndInnerAileronsFollowTheirDrivers() {
		Fly(AircraftInfo.C172);
		PropelerController propeller = Object.FindObjectOfType<PropelerController>();
		Press("5");
		Func<string> alphas = () => propeller.propeler.color.a.ToString("0.00") + " " + propeller.propelerFast.color.a.ToString("0.00");
		Assert.Equal("0.40 0.50", alphas());
		Press("9");
		Assert.Equal("0.00 0.70", alphas());
		// A replay's speed takes over from the engine.
		propeller.updateSpeed(1, 5);
		Press("5");
		Assert.Equal("0.70 0.20", alphas());

		Aircraft a = Fly(AircraftInfo.B747);
		Press("5", 10);
		JetEngineManager[] exhausts = a.GetComponentsInChildren<JetEngineManager>();
		Assert.All(exhausts, e => Assert.Equal(2.5f, e.emitterFire.minEnergy, 4));
		// Only the first Engine is turned off, and after 10 frames only the first exhaust is
		// inactive.
		a.GetComponentInChildren<Engine>().CurrentEngineState = Engine.EngineState.Off;
		Host.Step(10);
		Assert.Equal(new[] { false, true, true, true }, exhausts.Select(e => e.gameObject.activeSelf));

		// Half a roll on the stick turns the main ailerons 10 degrees; the inner ones follow.
		MirrorAileron mirror = a.GetComponentInChildren<MirrorAileron>();
		Host.Touches = new[] { new Touch { position = new Vector2(170, 80), phase = TouchPhase.Moved } };
		Host.Step(4);
		Assert.Equal(10f, mirror.leftAilerons[1].transform.localEulerAngles.x, 2);
		// The inner aileron follows gradually, on both sides: 2 degrees after 4 frames and 9
		// degrees after 60 more.
		Assert.Equal(2f, mirror.leftAilerons[0].transform.localEulerAngles.x, 2);
		Host.Step(60);
		Assert.Equal(9f, mirror.leftAilerons[0].transform.localEulerAngles.x, 2);
		Assert.Equal(9f, mirror.rightAilerons[0].transform.localEulerAngles.x, 2);
		NoErrors();
	}

	[Fact]
	public void PapiShowsWhiteAndRedByApproachAngle() {
		Aircraft a = Fly(AircraftInfo.C172);
		a.rigidbody.isKinematic = true;
		PAPI_Script papi = G("LFPG_27L").transform.Find("PAPI").GetComponent<PAPI_Script>();
		Transform p = papi.transform;
		Func<string> lights = () => string.Join(" ", new[] { papi.L0, papi.L1, papi.L2, papi.L3 }.Select(l =>
			(l.activeSelf ? "" : "-") + (l.renderer.sharedMaterial == papi.materialWhite ? "W" : "R")));
		foreach (var c in new[] { (2f, "R R R R"), (4f, "W R R R"), (6f, "W W R R"), (11f, "W W W R"), (15f, "W W W W") }) {
			float r = c.Item1 * Mathf.Deg2Rad;
			// Places the aircraft 1000 m from the PAPI, behind it along its forward axis and at
			// angle r above it. The count of white lights rises with the angle: none at 2 degrees,
			// one at 4, two at 6, three at 11 and four at 15.
			a.transform.position = p.position + (p.up * Mathf.Sin(r) - p.forward * Mathf.Cos(r)) * 1000;
			Host.Step(15);
			Assert.Equal(c.Item2, lights());
			Assert.Equal(10f, papi.L3.transform.localScale.x);
		}
		// 0.1 rad is about 5.7 degrees, between 4 and 6, so at 400 m two lights are white, and the
		// lights are scaled to 6 rather than the 10 seen at 1000 m.
		a.transform.position = p.position + (p.up * Mathf.Sin(0.1f) - p.forward * Mathf.Cos(0.1f)) * 400;
		Host.Step(15);
		Assert.Equal("W W R R", lights());
		Assert.Equal(6f, papi.L0.transform.localScale.x, 3);
		// More than 20° off the approach axis: all white at any slope.
		a.transform.position = p.position - p.forward * 300 + p.right * 300 + p.up * 10;
		Host.Step(15);
		Assert.Equal("W W W W", lights());
		// Only 1 m high and 1000 m out, all four lights are inactive, which shows as a leading
		// minus sign.
		a.transform.position = new Vector3(p.position.x, 1, p.position.z) - p.forward * 1000;
		Host.Step(15);
		Assert.Equal("-R -R -R -R", lights());
		NoErrors();
	}
}
