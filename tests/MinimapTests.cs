/*
 * Checks the in-flight map and its drawing helpers. The GPS map scrolls a texture offset and turns
 * its pins as the aircraft is placed on the terrain. Zoom buttons rescale the map while
 * counter-scaling the waypoint pin, and a touch manager routes mouse or touch phases to the button
 * under the pointer. Texture2D extension methods draw with y counted from the top. Flight tests
 * load the C172 on the on-screen stick, move it by setting its transform and step frames so the
 * map scripts run; the other tests build their objects by hand.
 */
using System.Collections.Generic;
using MimeVio.BitmapDrawing;
using UnityEngine;
using Xunit;

public class MinimapTests : GameTest {
	/// <summary>
	/// A world position maps to 0..1 across the terrain as x / TerrainX + 0.5, and likewise for z.
	/// </summary>
	const float TerrainX = 60004.04f, TerrainZ = 59996.16f;

	static TGMinimap2 Map { get { return Object.FindObjectOfType<TGMinimap2>(); } }

	// The C172's mission 1 (CDG to Orly) with the on-screen stick, so the flight does not wait for a calibration.
	static Aircraft Fly() {
		LoadFlight(AircraftInfo.C172, 1, 1);
		Assert.True(Scenes.RunUntil(() => Plane != null, 10));
		// Ten frames let the map scripts set up after the aircraft appears.
		Host.Step(10);
		return Plane;
	}

	static void Place(Aircraft aircraft, float x, float z, float yaw) {
		// Only x, z and yaw change, the altitude is kept, and twenty frames let the map follow.
		aircraft.transform.position = new Vector3(x, aircraft.transform.position.y, z);
		aircraft.transform.rotation = Quaternion.Euler(0, yaw, 0);
		Host.Step(20);
	}

	// The pixel under a world point on the route texture, y counted from the top as the drawing helpers do.
	static Color RoutePixel(Texture2D t, Vector3 world) {
		// Example: x = 0 gives column 0.5 × width, and z = 0 gives yTop = height / 2, the middle
		// row.
		int x = (int)((world.x / TerrainX + 0.5f) * t.width), yTop = (int)(t.height - (world.z / TerrainZ + 0.5f) * t.height);
		return t.GetPixel(x, t.height - yTop);
	}

	// Texture pixel with y from the top (the helpers' own flip: row height - y).
	static Color At(Texture2D t, int x, int y) { return t.GetPixel(x, t.height - y); }

	static Texture2D White(int size) {
		Texture2D t = new Texture2D(size, size);
		t.SetPixels(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Repeat(Color.white, size * size)));
		return t;
	}

	[Fact]
	public void GpsMapScrollsWithTheAircraftTurnsBothPinsAndDrawsTheRouteOnceOnACopy() {
		Aircraft aircraft = Fly();
		// The route texture appears some frames after the flight starts, so the test waits up to 5
		// seconds.
		Assert.True(Scenes.RunUntil(() => Map.renderedGPSTexture != null, 5));
		TGMinimap2 map = Map;
		Texture2D route = map.renderedGPSTexture;
		// One texture object serves both the flight map and the pause map.
		Assert.Same(route, map.map.mainTexture);
		Assert.Same(route, map.pauseMinimapTexture.mainTexture);
		// The route is drawn on a copy, so the source texture keeps its clear pixel.
		Assert.Equal(Color.clear, map.texture2d.GetPixel(128, 128));
		var points = NewApproachingVector.lstGPSPoints;
		Vector3 middle = (Vector3)points[points.Count / 2], last = (Vector3)points[points.Count - 1];
		Assert.Equal(Color.yellow, RoutePixel(route, middle));
		// The route is yellow along its length, and its last point is orange.
		Assert.Equal(new Color(1f, 0.5f, 0), RoutePixel(route, last));
		Assert.Equal(new Color(1f, 0.5f, 0), RoutePixel(route, last - new Vector3(10 * TerrainX / route.width, 0, 0)));
		// The orange mark reaches 10 pixels to the left of the last point but not 14; 10 ×
		// TerrainX / width world units is 10 pixels.
		Assert.Equal(Color.clear, RoutePixel(route, last - new Vector3(14 * TerrainX / route.width, 0, 0)));

		Place(aircraft, 9000, -12000, 45);
		Vector3 p = aircraft.transform.position;
		// The y offset runs from -0.1 at z = -TerrainZ / 2 to 0.9 at z = TerrainZ / 2.
		Assert.Equal(Mathf.Lerp(-0.1f, 0.9f, p.z / TerrainZ + 0.5f), map.map.mainTextureOffset.y, 4);
		// A yaw of 45 turns both pins to 135 degrees about z.
		Assert.Equal(135f, map.playerPin.eulerAngles.z, 3);
		Assert.Equal(135f, map.heroPause.transform.eulerAngles.z, 3);
		// The pause pin's y is z scaled so that half the terrain spans 350: -12000 / 59996.16 ×
		// 700 ≈ -140.
		Assert.Equal(p.z / TerrainZ * 700, map.heroPause.transform.localPosition.y, 2);

		// A later route is not drawn.
		NewApproachingVector.lstGPSPoints = new System.Collections.ArrayList { Vector3.zero, new Vector3(20000, 0, 0) };
		Host.Step(20);
		Assert.Same(route, map.map.mainTexture);
		// The point (10000, 0) on the new route stays clear, so the texture was not drawn again.
		Assert.Equal(Color.clear, RoutePixel(route, new Vector3(10000, 0, 0)));
		NoErrors();
	}

	[Fact]
	public void WorldToMinimapMeetsTheWindowBoundsAtTheTerrainEdgesAndClampsBeyond() {
		Aircraft aircraft = Fly();
		TGMinimap2 map = Map;
		// (x, z, expected offset x, y, pause pin x, y): tiling 0.2 gives offsets -0.1..0.9 and pins within ±350.
		float[][] cases = {
			new[] { -TerrainX / 2, TerrainZ / 2, -0.1f, 0.9f, -350f, 350f },
			new[] { TerrainX / 2, -TerrainZ / 2, 0.9f, -0.1f, 350f, -350f },
			new[] { 0f, 0f, 0.4f, 0.4f, 0f, 0f },
			new[] { TerrainX, -TerrainZ, 0.9f, -0.1f, 700f, -700f },
		};
		// The terrain's corners reach offsets of -0.1 and 0.9 and pins at ±350. A point twice as
		// far out keeps the offsets at those bounds, while the pause pin goes on to ±700, so only
		// the offset is clamped.
		foreach (float[] c in cases) {
			Place(aircraft, c[0], c[1], 0);
			Assert.Equal(new Vector2(c[2], c[3]), map.map.mainTextureOffset);
			Assert.Equal(c[4], map.heroPause.transform.localPosition.x, 0);
			Assert.Equal(c[5], map.heroPause.transform.localPosition.y, 0);
		}
		NoErrors();
	}

	[Fact]
	public void MinimapTurnsThePinWithThePlayerAndDrawsARedLineToTheWaypoint() {
		GameObject root = new GameObject("Minimap");
		Minimap minimap = root.AddComponent<Minimap>();
		minimap.mask = new GameObject("Mask");
		minimap.mask.SetActive(false);
		minimap.playerPin = new GameObject("PlayerPin");
		minimap.playerPin.transform.position = new Vector3(1, 2, 0);
		minimap.waypointPin = new GameObject("WaypointPin");
		minimap.waypointPin.transform.position = new Vector3(4, 6, 0.5f);
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.transform.localEulerAngles = new Vector3(0, 0, 30);
		Host.Step(2);
		// Minimap shows its mask and copies the z rotation of the object tagged Player onto its
		// pin.
		Assert.True(minimap.mask.activeSelf);
		LineRenderer line = root.GetComponent<LineRenderer>();
		Assert.Equal(Color.red, line.material.color);
		Assert.Equal(30f, minimap.playerPin.transform.localEulerAngles.z, 3);
		// Both ends of the red line take the waypoint pin's z of 0.5, so the first end is (1, 2,
		// 0.5) rather than the player pin's own z of 0.
		Assert.Equal(new Vector3(1, 2, 0.5f), line.GetPosition(0));
		Assert.Equal(new Vector3(4, 6, 0.5f), line.GetPosition(1));

		player.transform.localEulerAngles = new Vector3(0, 0, 300);
		Host.Step();
		// An angle of 300 degrees is copied as it is.
		Assert.Equal(300f, minimap.playerPin.transform.localEulerAngles.z, 3);
		NoErrors();
	}

	// A click where the minimap camera shows a point of its view (-1..1 across).
	static void Click(Camera camera, float viewX, float viewY) {
		Rect r = camera.pixelRect;
		// Example: a view x of 0.7 lands at r.x + 0.85 × r.width, since (0.7 + 1) / 2 = 0.85.
		Host.MousePosition = new Vector3(r.x + (viewX + 1) / 2 * r.width, r.y + (viewY + 1) / 2 * r.height, 0);
		Host.SetMouseButton(0, true);
		// The button is held for five frames, then released for two.
		Host.Step(5);
		Host.SetMouseButton(0, false);
		Host.Step(2);
	}

	[Fact]
	public void ZoomButtonsOnTheMinimapScaleTheMapAndKeepTheWaypointSize() {
		Fly();
		Transform map = GameObject.Find("MinimapMap").transform, waypoint = GameObject.Find("WaypointPin").transform;
		Camera camera = Map.miniMapCamera;
		// Each button's init made one step: +0.5, then -0.5 refused at the lower bound.
		Assert.Equal(new Vector3(1.5f, 1.5f, 1), map.localScale);
		// The scale traces 1.5 → 2 → 2.5 → 2: two taps zoom in by 0.5 each and the third zooms
		// out. The fourth, at (0, 0.5), changes nothing.
		float[] expected = { 2f, 2.5f, 2f, 2f };
		float[][] taps = { new[] { 0.7f, -0.7f }, new[] { 0.7f, -0.7f }, new[] { -0.7f, -0.7f }, new[] { 0f, 0.5f } };
		for (int i = 0; i < taps.Length; i++) {
			Click(camera, taps[i][0], taps[i][1]);
			Assert.Equal(new Vector3(expected[i], expected[i], 1), map.localScale);
			// The waypoint is counter-scaled to 1 / scale / 10, for example 0.05 at a scale of 2.
			Assert.Equal(1 / expected[i] / 10, waypoint.localScale.x, 5);
		}
		NoErrors();
	}

	[Fact]
	public void ZoomStepsKeepTheRatioAndStopAtTheirBounds() {
		// (increment, presses, final x) on a 2:1 terrain; x stops below 6 growing and above 1 shrinking.
		float[][] cases = { new[] { 0.5f, 20, 5.5f }, new[] { -0.5f, 20, 1.5f }, new[] { 1f, 1, 3f } };
		foreach (bool touchButton in new[] { true, false }) {
			foreach (float[] c in cases) {
				GameObject terrain = new GameObject("Terrain");
				terrain.transform.localScale = new Vector3(2, 1, 1);
				GameObject pin = new GameObject("Waypoint");
				pin.transform.parent = terrain.transform;
				GameObject button = new GameObject("Zoom");
				if (touchButton) {
					TGZoomButtons zoom = button.AddComponent<TGZoomButtons>();
					zoom.terrain = terrain; zoom.increment = c[0]; zoom.waypoint = pin.AddComponent<TGKeepScale>();
					Host.Step();
					// Init made the first step, so the loop starts at 1. TGZoomButtons runs its
					// init on the first frame, while ZoomButtons has init called by hand.
					for (int i = 1; i < c[1]; i++) zoom.onBegan();
				} else {
					ZoomButtons zoom = button.AddComponent<ZoomButtons>();
					zoom.terrain = terrain; zoom.increment = c[0]; zoom.waypoint = pin.AddComponent<KeepScale>();
					zoom.init();
					for (int i = 1; i < c[1]; i++) zoom.onBegan();
				}
				// Starting from x = 2, steps of 0.5 end at 5.5 because 6 is refused, steps of -0.5
				// end at 1.5 because 1 is refused, and a single step of 1 gives 3. In each case y
				// stays half of x.
				Assert.Equal(new Vector3(c[2], c[2] / 2, 1), terrain.transform.localScale);
				// The pin is scaled by the inverse of each axis of the terrain, over 10: at x 3
				// and y 1.5 it gets 1/30 and 2/30.
				Assert.Equal(new Vector3(1 / c[2] / 10, 2 / c[2] / 10, 1), pin.transform.localScale);
			}
		}
		NoErrors();
	}

	class Recorder : TGACT_BUTTON {
		public List<string> calls = new List<string>();
		/// <summary>
		/// Repeated calls collapse into one, so a held button's many moving calls are recorded
		/// once.
		/// </summary>
		void Add(string call) { if (calls.Count == 0 || calls[calls.Count - 1] != call) calls.Add(call); }
		public override void init() { Add("init"); }
		public override void onBegan() { Add("began"); }
		public override void onMoving() { Add("moving"); }
		public override void onEnded() { Add("ended"); }
	}

	[Fact]
	public void TouchButtonsBeginMoveAndEndWithTheTouchOrMouseThatHitThem() {
		new GameObject("TouchManager").AddComponent<TGTouchManager>();
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		camera.orthographic = true;
		Recorder hit = new GameObject("Hit").AddComponent<Recorder>(), missed = new GameObject("Missed").AddComponent<Recorder>();
		hit.gameObject.AddComponent<BoxCollider>();
		hit.transform.position = new Vector3(0, 0, 5);
		missed.gameObject.AddComponent<BoxCollider>();
		// Only Hit lies under the screen centre; Missed is 4 units to its side.
		missed.transform.position = new Vector3(4, 0, 5);
		// With no input on this frame, each button records init followed by ended.
		Host.Step();
		Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);

		// The mouse: pressed (one frame BEGAN), held (MOVING, with the axes as posX/posY), released.
		Host.MousePosition = centre;
		// While the button is held, the mouse axis becomes posX.
		Host.SetAxis("Mouse X", 0.25f);
		Host.SetMouseButton(0, true);
		Host.Step();
		Assert.Equal(TGTouchManager.STATE_BEGAN, TGTouchManager.state);
		Host.Step(3);
		Assert.Equal(TGTouchManager.STATE_MOVING, TGTouchManager.state);
		Assert.Equal(0.25f, TGTouchManager.posX);
		Host.SetMouseButton(0, false);
		Host.Step(2);
		Assert.Equal(TGTouchManager.STATE_ENDED, TGTouchManager.state);
		// Began and moving reach only Hit; Missed sees nothing after its idle ended.
		Assert.Equal(new[] { "init", "ended", "began", "moving", "ended" }, hit.calls);
		Assert.Equal(new[] { "init", "ended" }, missed.calls);

		// A touch on a handheld: held still after it began it moves on as a held mouse does; a touch that began elsewhere moves nothing.
		Host.Platform = RuntimePlatform.Android;
		hit.calls.Clear();
		missed.calls.Clear();
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Stationary, TouchPhase.Moved, TouchPhase.Canceled }) {
			// Each touch phase is held for two frames.
			Host.Touches = new[] { new Touch { position = centre, phase = phase } };
			Host.Step(2);
			if (phase == TouchPhase.Stationary) Assert.Equal(TGTouchManager.STATE_MOVING, TGTouchManager.state);
		}
		// On a handheld, posX is the touch's position rather than a mouse axis.
		Assert.Equal(centre.x, TGTouchManager.posX);
		Assert.Equal(new[] { "began", "moving", "ended" }, hit.calls);
		// Canceled ends the touch for Hit, and Missed gets an ended as well.
		Assert.Equal(new[] { "ended" }, missed.calls);
		NoErrors();
	}

	[Fact]
	public void MinimapCameraKeepsASquareTopRightViewThatItsEdgeFollows() {
		Fly();
		Camera camera = Map.miniMapCamera;
		GUITexture edge = GameObject.Find("MinimapEdge").GetComponent<MinimapEdge>().guiTexture;
		// On the default screen the edge is 192 pixels square, and the camera's far corner sits at
		// 0.99 of the screen on both axes.
		Assert.Equal(192f, edge.pixelInset.width, 3);
		Assert.Equal(192f, edge.pixelInset.height, 3);
		Assert.Equal(0.99f, camera.rect.x + camera.rect.width, 4);
		Assert.Equal(0.99f, camera.rect.y + camera.rect.height, 4);

		Host.SetScreen(800, 600);
		Host.Step();
		Assert.Equal(120f, edge.pixelInset.width, 3);
		Assert.Equal(160f, edge.pixelInset.height, 3);
		// After the 800 × 600 resize gives a 120 by 160 edge, reScaleCamera(2) makes the edge 240
		// square and keeps the camera's top at 0.99.
		camera.GetComponent<CameraSquareSize>().reScaleCamera(2);
		Host.Step();
		Assert.Equal(240f, edge.pixelInset.width, 3);
		Assert.Equal(240f, edge.pixelInset.height, 3);
		Assert.Equal(0.99f, camera.rect.y + camera.rect.height, 4);
		NoErrors();
	}

	[Fact]
	public void DrawingHelpersDrawLinesCirclesAndRectanglesWithYFromTheTop() {
		// Lines from (32, 32) in eight directions and one steep slope, drawn between their ends.
		int[][] directions = { new[] { 1, 0 }, new[] { -1, 0 }, new[] { 0, 1 }, new[] { 0, -1 }, new[] { 1, 1 }, new[] { -1, -1 }, new[] { 1, -1 }, new[] { -1, 1 } };
		foreach (int[] d in directions) {
			Texture2D t = White(64);
			t.DrawLine(new Vector2(32, 32), new Vector2(32 + 20 * d[0], 32 + 20 * d[1]), Color.red);
			for (int k = 1; k < 20; k++) Assert.Equal(Color.red, At(t, 32 + k * d[0], 32 + k * d[1]));
			// Each line covers steps 1 to 19 between its ends, and the pixel 22 steps out stays
			// white.
			Assert.Equal(Color.white, At(t, 32 + 22 * d[0], 32 + 22 * d[1]));
		}
		Texture2D s = White(64);
		s.DrawLine(32, 32, 37, 52, Color.red);
		// The steep line (5 across, 20 down) moves one column roughly every four rows, so (33, 36)
		// and (34, 40) are red while (35, 36) is not.
		Assert.Equal(Color.red, At(s, 33, 36));
		Assert.Equal(Color.white, At(s, 35, 36));
		Assert.Equal(Color.red, At(s, 34, 40));

		Texture2D c = White(128);
		c.DrawCircle(64, 64, 20, Color.blue);
		Assert.Equal(Color.blue, At(c, 84, 64));
		// DrawCircle draws only the outline: x 84, at radius 20, is blue, while x 74, at distance
		// 10, stays white.
		Assert.Equal(Color.white, At(c, 74, 64));
		c.DrawFilledCircle(64, 64, 10, Color.green);
		Assert.Equal(Color.green, At(c, 64, 64));
		// The filled circle of radius 10 leaves y 76, 12 away, white.
		Assert.Equal(Color.white, At(c, 64, 76));

		Texture2D r = White(128);
		r.DrawRectangle(new Rect(70, 70, 40, 30), Color.black);
		// Rect(70, 70, 40, 30) is outlined from x 70 to 110 and y 70 to 100 counted from the top,
		// and its centre (90, 85) stays white.
		foreach (int[] p in new[] { new[] { 70, 85 }, new[] { 90, 70 }, new[] { 90, 100 }, new[] { 110, 85 } }) Assert.Equal(Color.black, At(r, p[0], p[1]));
		Assert.Equal(Color.white, At(r, 90, 85));
		// The filled block covers rows height - y - h .. height - y - 1 from the bottom.
		r.DrawFilledRectangle(new Rect(10, 10, 20, 5), Color.magenta);
		// With height 128, y 10 and h 5, the rows run from 113 to 117, across x 10 to 29.
		Assert.Equal(Color.magenta, r.GetPixel(29, 117));
		Assert.Equal(Color.white, r.GetPixel(30, 117));
		Assert.Equal(Color.white, r.GetPixel(10, 118));
	}

	[Fact]
	public void DrawingHelpersClipAtTheBorderAndFloodFillStopsAtTheBorderColour() {
		Texture2D t = White(64);
		t.DrawPixel(0, 32, Color.red);
		t.DrawPixel(32, 0, Color.red);
		// Pixels on column 0 or row 0 are dropped. Drawing (63, 1) also colours (62, 2), yet (1,
		// 33) and (31, 1) stay white when their own pixel was dropped.
		Assert.Equal(Color.white, At(t, 0, 32));
		Assert.Equal(Color.white, At(t, 1, 33));
		Assert.Equal(Color.white, At(t, 31, 1));
		t.DrawPixel(63, 1, Color.red);
		Assert.Equal(Color.red, At(t, 63, 1));
		Assert.Equal(Color.red, At(t, 62, 2));
		t.DrawLine(-10, 20, 80, 20, Color.blue);
		// A line from x -10 to 80 is clipped: column 0 stays white, while columns 1 to 63 turn
		// blue.
		Assert.Equal(Color.white, At(t, 0, 20));
		Assert.Equal(Color.blue, At(t, 1, 20));
		Assert.Equal(Color.blue, At(t, 63, 20));
		t.DrawFilledCircle(62, 62, 6, Color.green);
		// A circle that crosses the corner still draws the part inside the texture.
		Assert.Equal(Color.green, At(t, 60, 60));

		Texture2D f = White(64);
		f.DrawRectangle(new Rect(10, 10, 30, 20), Color.black);
		f.FloodFill(20, 20, Color.yellow);
		// The outline of Rect(10, 10, 30, 20) bounds the fill: the inside turns yellow, the border
		// stays black and the outside white.
		Assert.Equal(Color.yellow, At(f, 20, 20));
		Assert.Equal(Color.black, At(f, 10, 20));
		Assert.Equal(Color.white, At(f, 50, 50));
		f.FloodFill(50, 50, Color.red);
		// A fill begun outside covers everything around the border and stops at black, leaving the
		// yellow inside.
		Assert.Equal(Color.red, At(f, 1, 1));
		Assert.Equal(Color.yellow, At(f, 20, 20));
		Assert.Equal(Color.black, At(f, 40, 20));
		f.FloodFill(1, 0, Color.blue);   // y 0 lies above the top row: nothing to fill
		Assert.Equal(Color.red, At(f, 1, 1));
	}
}
