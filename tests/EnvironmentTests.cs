/*
 * Builds small scenes of game components through the inherited Scenes and Host helpers, advances
 * them by frames (Host.Step) or seconds (Run), and checks transforms, renderers and global
 * settings against numbers traced from each component's rules. The fan, beacon and mover checks
 * only add up if each step is 0.02 s, so 50 steps make a second. Static game state that the
 * components read or write is captured by field initialisers when xunit constructs the class for a
 * test, and written back in Dispose, so one test's weather, altitude or quality does not leak into
 * the next.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Environment, quality and screen components, each in a small scene of its own.
public class EnvironmentTests : GameTest, IDisposable {
	// The game's statics these tests change, given back afterwards.
	readonly bool lightsOn = TimeOfTheDay.lightsOn;
	/// <summary>
	/// These initialisers run before each test body, so they hold the values from before the test
	/// changed them. The spelling wheater is the game field's own name.
	/// </summary>
	readonly int weather = TimeOfTheDay.wheater, quality = AutoQuality.qualityLevel, cameraQuality = CameraQuality.quality;
	readonly float altitude = AltimeterScript.y;

	/// <summary>
	/// Restores every captured static, then calls the Dispose found by simple name. An explicit
	/// interface implementation cannot be called that way, so the call does not recurse into this
	/// method.
	/// </summary>
	void IDisposable.Dispose() {
		TimeOfTheDay.lightsOn = lightsOn;
		TimeOfTheDay.wheater = weather;
		AutoQuality.qualityLevel = quality;
		CameraQuality.quality = cameraQuality;
		AltimeterScript.y = altitude;
		Dispose();
	}

	/// <summary>
	/// Creates a named object, under parent when one is given, and attaches a new T to it.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component { return Scenes.Obj(name, parent).AddComponent<T>(); }

	// An aircraft flying level at the given speed.
	static Aircraft Flying(Vector3 position, float knots) {
		Aircraft plane = Add<Rigidbody>("Plane").gameObject.AddComponent<Aircraft>();
		plane.transform.position = position;
		// Knots divided by 1.94384 gives metres per second, so 19.4384 kn becomes 10 m/s along +z.
		plane.rigidbody.velocity = new Vector3(0, 0, knots / 1.94384f);
		return plane;
	}

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) {
		// The distance must be strictly below the tolerance, and the message shows both vectors
		// when it fails.
		Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void LightsAndTheirChildrenFollowLightsOn() {
		TimeOfTheDay.lightsOn = false;
		Light light = Add<Light>("ApronLight");
		light.gameObject.AddComponent<TimeOfTheDay>();
		// The child and grandchild are made after the component is added but before the first
		// step, so the check covers descendants created after it.
		GameObject bulb = Scenes.Obj("Bulb", light.gameObject), glow = Scenes.Obj("Glow", bulb);
		Host.Step();
		Assert.False(light.enabled || bulb.activeSelf || glow.activeSelf);
		TimeOfTheDay.lightsOn = true;
		Host.Step();
		// The light itself is switched through enabled, while its object stays active and only the
		// descendants are toggled through activeSelf.
		Assert.True(light.enabled && bulb.activeSelf && glow.activeSelf && light.gameObject.activeSelf);
		TimeOfTheDay.lightsOn = false;
		Host.Step();
		Assert.False(light.enabled || bulb.activeSelf || glow.activeSelf);
	}

	// Each shake moves x (and y with it) by ±roll/10 · speed factor (knots/initAtKnots, at most 1) · power ·
	// altitude factor (feet/500 within 1..2, 0.1 above 4000 ft); roll below 5, 10, 20, 40 by weather. 0.2 s later it is back.
	[Theory]
	[InlineData(3, 15f, 0f, 0.05f, 40)]
	[InlineData(3, 60f, 750f, 0.15f, 40)]
	[InlineData(3, 60f, 3000f, 0.2f, 40)]
	[InlineData(3, 60f, 5000f, 0.01f, 40)]
	[InlineData(2, 30f, 0f, 0.1f, 20)]
	[InlineData(0, 60f, 100f, 0.1f, 5)]
	public void TurbulenceShakesByWeatherAirspeedAndAltitudeThenRecentres(int weather, float knots, float feet, float unit, int rolls) {
		// The rows imply a speed factor times power of 0.5 at 15 kt and 1 from 30 kt. The altitude
		// factor clamps to 1 at 0 ft (0.1 · 0.5 · 1 = 0.05), is 1.5 at 750 ft (0.15), caps at 2 at
		// 3000 ft (0.2), and drops to 0.1 at 5000 ft (0.01).
		TimeOfTheDay.wheater = weather;
		AltimeterScript.y = feet;
		Flying(Vector3.zero, knots);
		Turbulence view = Add<Turbulence>("View");
		view.transform.localPosition = new Vector3(0, 2, 0);
		List<float> shakes = new List<float>();
		int held = 0;
		// Up to 20000 frames collect 12 shakes. Any frame back at the rest position (0,2,0) ends
		// the current shake and resets held.
		for (int frame = 0; shakes.Count < 12 && frame < 20000; frame++) {
			Host.Step();
			Vector3 p = view.transform.localPosition;
			if (p == new Vector3(0, 2, 0)) {
				held = 0;
				continue;
			}
			// y must equal 2 + x to four places, which shows y moves with x by the same amount.
			Assert.Equal(2 + p.x, p.y, 4);
			// held counts consecutive displaced frames. At 0.02 s a step, 0.2 s is 10 frames, so
			// an eleventh is the most allowed.
			Assert.True(++held <= 11, "not recentred after 0.2 s");
			// Only the first displaced frame of a shake is recorded, as its size divided by the
			// row's unit, which gives the roll.
			if (held == 1) shakes.Add(Mathf.Abs(p.x) / unit);
		}
		Assert.Equal(12, shakes.Count);
		// Each roll must be a whole number below the weather's bound, so every shake is an integer
		// multiple of the unit.
		Assert.All(shakes, r => Assert.True(Math.Abs(r - Math.Round(r)) < 0.01 && r < rolls, "roll " + r));
		// At least one roll reaches half the bound, which rules out a bound smaller than the row
		// claims.
		Assert.Contains(shakes, r => r >= rolls / 2f);
	}

	[Fact]
	public void ShadowLiesOnTheLastGroundWithOffsetScaleAndAlphaByHeightAndIsOffWithoutAnAircraft() {
		GameObject menuShadow = Add<MeshRenderer>("MenuShadow").gameObject;
		menuShadow.AddComponent<ShadowManager>();
		Host.Step();
		// With no aircraft in the scene, the shadow object deactivates itself on the first step.
		Assert.False(menuShadow.activeSelf);

		AltimeterScript.y = 0;
		Aircraft plane = Flying(new Vector3(10, 2, 20), 0);
		Add<WheelCollider>("Wheel", plane.gameObject);
		Renderer shadow = Add<MeshRenderer>("Shadow", plane.gameObject);
		shadow.gameObject.AddComponent<ShadowManager>();
		shadow.transform.localPosition = new Vector3(1, 0, -2);
		shadow.transform.localScale = new Vector3(4, 4, 4);
		Host.SetGrounded(plane.gameObject, true);
		Host.Step();
		Assert.Null(shadow.transform.parent);
		Assert.Equal(8, shadow.gameObject.layer);
		// The aircraft has no rotation, so the local offset (1,0,-2) lands at (10,2,20) + (1,0,-2)
		// = (11,2,18). The shadow has been detached from the aircraft and moved to layer 8.
		Near(new Vector3(11, 2, 18), shadow.transform.position);
		Near(new Vector3(4, 4, 4), shadow.transform.localScale);
		Assert.Equal(0.8f, shadow.material.color.a, 3);

		// Airborne: it stays at the last ground touched, 50 m of height move it 25 m aside at half the size.
		Host.SetGrounded(plane.gameObject, false);
		plane.transform.position = new Vector3(10, 52, 20);
		Host.Step();
		// The shadow starts from (11,2,18) and moves 25 m on both x and z, giving (36,2,43). The
		// scale goes from 4 to 2 and the alpha from 0.8 to 0.3, half a unit over 50 m.
		Near(new Vector3(36, 2, 43), shadow.transform.position);
		Near(new Vector3(2, 2, 2), shadow.transform.localScale);
		Assert.Equal(0.3f, shadow.material.color.a, 3);

		// 100 m up it would vanish: the scale stops at a tenth.
		plane.transform.position = new Vector3(10, 102, 20);
		Host.Step();
		// Halving per 50 m would bring the scale 4 to 0 at 100 m, so the floor of a tenth leaves
		// 0.4.
		Near(new Vector3(0.4f, 0.4f, 0.4f), shadow.transform.localScale);

		// Below 500 ft the terrain under the aircraft becomes the ground.
		GameObject terrain = GameObject.CreatePrimitive(PrimitiveType.Cube);
		terrain.name = "Terrain";
		terrain.transform.position = new Vector3(0, -10, 0);
		terrain.transform.localScale = new Vector3(1000, 1, 1000);
		Host.Step(2);
		// The unit cube's top sits at -10 + 0.5 = -9.5, and AltimeterScript.y was set to 0, which
		// keeps the aircraft below 500 ft. The two steps give the ground time to change.
		Assert.Equal(-9.5f, shadow.transform.position.y, 3);
	}

	[Fact]
	public void SpinnersMoversBarsAndBlinkersRunOnTheirClocks() {
		RotateSimple fan = Add<RotateSimple>("Fan");
		fan.x = false;
		fan.y = true;
		fan.speed = 90;
		TowerRotatingLight beacon = Add<TowerRotatingLight>("Beacon");
		// The beacon turns 2° per frame, not per second, so it reads 2 after one step and 100
		// after 50.
		beacon.rotation = new Vector3(0, 2, 0);
		// Turned and scaled against its parent, the mover goes along its own forward, 5 m/s.
		LinearMove mover = Add<LinearMove>("Mover", Scenes.Obj("Rig", null));
		mover.transform.parent.localScale = new Vector3(2, 2, 2);
		mover.transform.localEulerAngles = new Vector3(0, 90, 0);
		mover.linearSpeed = new Vector3(0, 0, 5);
		RandomBar bar = Add<RandomBar>("Bar");
		bar.maxScale = 2;
		bar.scaleAxis = new Vector3(0, 1, 0);
		EnableRandom sign = Add<MeshRenderer>("Sign").gameObject.AddComponent<EnableRandom>();
		TextMeshBlinker text = Add<MeshRenderer>("Text").gameObject.AddComponent<TextMeshBlinker>();
		text.interval = 0.5f;
		Rigidbody car = Add<Rigidbody>("Car");
		// A default Rigidbody has a mass of 1, so a force of 10 along z gives 10 m/s after one
		// second.
		car.gameObject.AddComponent<CarsController>().force = 10;

		Host.Step();
		Assert.Equal(2f, beacon.transform.eulerAngles.y, 2);
		bool signShown = sign.renderer.enabled;
		Host.Step(49);
		Assert.Equal(90f, fan.transform.eulerAngles.y, 1);
		Assert.Equal(100f, beacon.transform.eulerAngles.y, 1);
		// Fifty 0.02 s steps at 5 m/s along the turned forward give (5,0,0). The rig's scale of 2
		// does not double the distance.
		Near(new Vector3(5, 0, 0), mover.transform.position);
		Near(new Vector3(0, 0, 10), car.velocity);
		// With a 0.5 s interval, the text is hidden at 1 s (50 steps) and shown again at 1.5 s (75
		// steps).
		Assert.False(text.renderer.enabled);
		Host.Step(25);
		Assert.True(text.renderer.enabled);

		// The sign first turns over after time + randomTime, 3 s.
		Host.Step(73);
		// After 148 steps (2.96 s) the sign is unchanged, and after 153 steps (3.06 s) it has
		// flipped.
		Assert.Equal(signShown, sign.renderer.enabled);
		Host.Step(5);
		Assert.NotEqual(signShown, sign.renderer.enabled);

		HashSet<float> heights = new HashSet<float>();
		for (int i = 0; i < 5; i++) {
			// x must stay at 1 while y varies within 1 + maxScale 2 along the y axis. Over five
			// seconds at least two different heights must appear, so the bar is not fixed.
			Run(1);
			Assert.Equal(1f, bar.transform.localScale.x);
			Assert.InRange(bar.transform.localScale.y, 1f, 3f);
			heights.Add(bar.transform.localScale.y);
		}
		Assert.True(heights.Count > 1);
	}

	[Fact]
	public void TheTrailGainsAPointASecondAndTheBezierPointIsCubic() {
		// 10 · 1.94384 kn passes through Flying back to exactly 10 m/s, so one point a second
		// means about 10 m between points.
		Aircraft plane = Flying(new Vector3(0, 100, 0), 10 * 1.94384f);
		CurveMaker trail = Add<CurveMaker>("Trail");
		Run(3.2f);
		LineRenderer line = trail.GetComponent<LineRenderer>();
		Assert.Equal(Color.red, line.material.color);
		// After 3.2 s the first four points must each be 9.75 to 10.25 m apart on z.
		for (int i = 0; i < 3; i++) Assert.InRange(line.GetPosition(i + 1).z - line.GetPosition(i).z, 9.75f, 10.25f);

		Vector3 p0 = new Vector3(0, 0, 0), p1 = new Vector3(0, 8, 0), p2 = new Vector3(8, 8, 0), p3 = new Vector3(8, 0, 16);
		Assert.Equal(p0, CalculateBezier.CalculateBezierPoint(0, p0, p1, p2, p3));
		Assert.Equal(p3, CalculateBezier.CalculateBezierPoint(1, p0, p1, p2, p3));
		CalculateBezier curve = Add<CalculateBezier>("Curve");
		curve.start = Scenes.Obj("Start", null).transform;
		curve.handle1 = Scenes.Obj("Handle1", null).transform;
		curve.handle2 = Scenes.Obj("Handle2", null).transform;
		curve.end = Scenes.Obj("End", null).transform;
		curve.handle1.position = p1;
		curve.handle2.position = p2;
		curve.end.position = p3;
		Host.Step(50);
		// At t = 0.5 the cubic Bernstein weights are 1/8, 3/8, 3/8 and 1/8, so q1 is (32, 48, 16)
		// / 8 = (4, 6, 2).
		Near((p0 + 3 * p1 + 3 * p2 + p3) / 8, curve.q1);
	}

	[Fact]
	public void CamerasTurnToTheirTargetsAndFollowTheAircraft() {
		Transform target = Scenes.Obj("Pivot Camera 11", null).transform;
		target.position = new Vector3(10, 0, 0);
		SmoothLookAt smooth = Add<SmoothLookAt>("Smooth");
		smooth.target = target;
		SmoothLookAt sharp = Add<SmoothLookAt>("Sharp");
		sharp.target = target;
		sharp.smooth = false;
		CameraLookAtPoint lookAt = Add<CameraLookAtPoint>("LookAt");
		lookAt.transform.position = new Vector3(0, 0, -10);
		RotationCamera rotation = Add<RotationCamera>("Rotation");
		rotation.pivot = target;
		rotation.transform.position = new Vector3(10, 0, 10);
		CameraUnshake unshake = Add<CameraUnshake>("Unshake");
		Aircraft plane = Flying(new Vector3(5, 6, 7), 0);
		plane.transform.rotation = Quaternion.Euler(0, 30, 0);

		Host.Step();
		// The target lies along +x, at yaw 90. The smooth camera turns 12% of the way in one step
		// (10.8°), while the sharp one turns fully at once.
		Assert.Equal(90f * 0.12f, smooth.transform.eulerAngles.y, 1);
		Assert.Equal(90f, sharp.transform.eulerAngles.y, 1);
		// The camera at (10,0,10) looks at the pivot at (10,0,0), along -z, which is yaw 180.
		Assert.Equal(180f, rotation.transform.eulerAngles.y, 1);
		Host.Step();
		Assert.Equal(45f, lookAt.transform.eulerAngles.y, 1);
		Near(plane.transform.position, unshake.transform.position);
		// CameraUnshake copies the aircraft's position and its 30° yaw.
		Assert.Equal(30f, unshake.transform.eulerAngles.y, 1);
		Run(2);
		Assert.Equal(90f, smooth.transform.eulerAngles.y, 1);
	}

	// AutoQuality by cores (6, 4, 2, fewer) and video memory (over 128 MB full textures, 128 half, less a quarter);
	// CameraQuality by cores (over 2, 2, fewer).
	[Theory]
	[InlineData(8, 1024, 4, 150f, 4, 0, 0, 0.0001f)]
	[InlineData(4, 128, 3, 100f, 2, 1, 0, 0.0001f)]
	[InlineData(2, 64, 2, 50f, 0, 2, 1, 0.0002f)]
	[InlineData(1, 512, 1, 0f, 0, 0, 2, 0.0002f)]
	public void QualityFollowsCoresAndVideoMemory(int cores, int memory, int level, float shadowDistance, int cascades, int textureLimit, int cameraQuality, float fog) {
		// In row two, 4 cores give level 3, 128 MB gives half textures (limit 1), and more than 2
		// cores give camera quality 0. In row three, 2 cores give level 2, 64 MB a quarter (limit
		// 2), and camera quality 1. Fog doubles to 0.0002 in the last two rows.
		Host.ProcessorCount = cores;
		Host.GraphicsMemorySize = memory;
		Add<AutoQuality>("AutoQuality");
		CameraQuality camera = Add<CameraQuality>("CameraQuality");
		camera.debbuguer = Add<UILabel>("Debug");
		Host.Step();
		Assert.Equal(level, AutoQuality.qualityLevel);
		Assert.Equal(shadowDistance, QualitySettings.shadowDistance);
		Assert.Equal(cascades, QualitySettings.shadowCascades);
		Assert.Equal(textureLimit, QualitySettings.masterTextureLimit);
		Assert.Equal(120, Application.targetFrameRate);
		Assert.Equal(cameraQuality, CameraQuality.quality);
		Assert.Equal(fog, RenderSettings.fogDensity);
		// The debug label shows the processor count the host reported.
		Assert.Equal("P: " + cores, camera.debbuguer.text);
	}

	[Fact]
	public void AntiAliasingFollowsTheMeasuredFrameRateOffMobileAcrossScenes() {
		Host.RegisterScene("First", () => Add<AutoQuality>("AutoQuality"));
		Host.RegisterScene("CenaBoeing", () => { });
		Host.LoadLevel("First");
		Run(2.5f);
		// In the first scene, anti-aliasing is still 0 after 2.5 s.
		Assert.Equal(0, QualitySettings.antiAliasing);
		Host.LoadLevel("CenaBoeing");
		// The AutoQuality object from the first scene is still present after CenaBoeing loads.
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<AutoQuality>());
		foreach (object[] step in new[] {
			new object[] { 0.1f, RuntimePlatform.LinuxPlayer, 0 }, new object[] { 0.02f, RuntimePlatform.LinuxPlayer, 2 },
			new object[] { 1 / 30f, RuntimePlatform.LinuxPlayer, 2 }, new object[] { 0.1f, RuntimePlatform.Android, 2 } }) {
			Host.FrameTime = (float)step[0];
			Host.Platform = (RuntimePlatform)step[1];
			Run(2.5f);
			// The measured rate is the inverse of the frame time, for example 0.02 s gives 50 fps.
			// Linux at 10 fps gives 0 and at 50 or 30 fps gives 2. Android at 10 fps leaves the
			// earlier 2 in place.
			Assert.Equal(1 / (float)step[0], AutoQuality.ActualFrameRate, 1);
			Assert.Equal((int)step[2], QualitySettings.antiAliasing);
		}
	}

	[Fact]
	public void ScreenAndRenderingHelpersDoTheirOneThing() {
		Host.SetScreen(1024, 768);
		TGCameraResize resize = Add<TGCameraResize>("Resize");
		resize.cam = Add<Camera>("UICamera");
		Camera off = Add<Camera>("Off");
		off.enabled = false;
		Add<DisableCulling>("Culling");

		DisableMeshShadow model = Add<DisableMeshShadow>("Model");
		model.disableCastShadow = true;
		MeshRenderer body = Add<MeshRenderer>("Body", model.gameObject);
		body.castShadows = false;
		body.receiveShadows = false;
		SkinnedMeshRenderer skin = Add<SkinnedMeshRenderer>("Skin", body.gameObject);
		MeshRenderer bone = Add<MeshRenderer>("Bone01", model.gameObject);
		model.gameObject.AddComponent<RemoveMeshFromBones>();
		Add<FindDefaultMaterial>("FindMaterial");
		Add<AudioListenerDelay>("AudioDelay");

		Host.Step();
		// For a 1024×768 screen the expected size is 5 · 16/9 · 3/4 ≈ 6.667.
		Assert.Equal(5f * 16 / 9 * 3 / 4, resize.cam.orthographicSize, 3);
		Assert.False(body.castShadows || skin.castShadows);
		// Both renderers under the model lose shadow casting and gain shadow receiving, the
		// skinned one included, although receiving was switched off before the step.
		Assert.True(body.receiveShadows && skin.receiveShadows);
		// Only the renderer named Bone01 is disabled. The log line names the material and the bone
		// object.
		Assert.False(bone.enabled);
		Assert.True(body.enabled);
		Assert.Contains("Default-Diffuse (Instance) -> Bone01", Host.Log);
		Assert.True(AudioListener.pause);
		Run(2.9f);
		// At 2.92 s the audio is still paused and culling still on. At 3.12 s the audio has
		// resumed.
		Assert.True(AudioListener.pause && resize.cam.useOcclusionCulling);
		Run(0.2f);
		Assert.False(AudioListener.pause);
		Run(7);
		Assert.False(resize.cam.useOcclusionCulling);
		// At 10.12 s culling is off for the enabled camera. The disabled camera keeps it, and the
		// log names the camera that was changed.
		Assert.True(off.useOcclusionCulling);
		Assert.Contains("Error: Disable useOcclusionCulling: UICamera", Host.Log);
	}
}
