using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes and prefabs the scripts load by name, built in code as the editor would have wired them:
/// the project's own components on plain objects, no art.
/// </summary>
public static class Scenes {

	// Prefab name, menu name, size class, mass (kg), engines, liftoff speed (m/s), cockpit.
	class Spec {
		public string name, title;
		public AircraftInfo.AircraftType type;
		public float mass, liftoff;
		public int engines;
		public bool cockpit;
		public Spec(string name, string title, AircraftInfo.AircraftType type, float mass, int engines, float liftoff, bool cockpit) {
			this.name = name; this.title = title; this.type = type; this.mass = mass; this.engines = engines; this.liftoff = liftoff; this.cockpit = cockpit;
		}
	}

	static readonly Spec[] specs = {
		new Spec(AircraftInfo.C172, "Cessna 172", AircraftInfo.AircraftType.Light, 1000, 1, 28, true),
		new Spec(AircraftInfo.B747, "Boeing 747", AircraftInfo.AircraftType.Heavy, 330000, 4, 85, true),
		new Spec(AircraftInfo.B757, "Boeing 757", AircraftInfo.AircraftType.Medium, 100000, 2, 75, false),
		new Spec(AircraftInfo.L60XR, "Learjet 60XR", AircraftInfo.AircraftType.Light, 10000, 2, 60, true),
		new Spec(AircraftInfo.A320, "Airbus A320", AircraftInfo.AircraftType.Medium, 70000, 2, 75, false),
		new Spec(AircraftInfo.SPACEBUS, "Space Bus", AircraftInfo.AircraftType.Heavy, 200000, 4, 85, false),
		new Spec(AircraftInfo.MQ9, "MQ-9 drone", AircraftInfo.AircraftType.Light, 4700, 1, 40, false),
		new Spec(AircraftInfo.B777, "Boeing 777", AircraftInfo.AircraftType.Heavy, 300000, 2, 85, false),
		new Spec(AircraftInfo.A380, "Airbus A380", AircraftInfo.AircraftType.Heavy, 500000, 4, 85, false),
		new Spec(AircraftInfo.B747CARGO, "Boeing 747 Cargo", AircraftInfo.AircraftType.Heavy, 350000, 4, 85, false),
	};

	public static readonly string[] AircraftNames = Array.ConvertAll(specs, s => s.name);

	// Runway ends (threshold latitude, longitude) by pair; each end faces down the runway.
	static readonly object[][] runways = {
		new object[] { "LFPG_09L", 49.0247, 2.5141, "LFPG_27R", 49.0266, 2.5715 },
		new object[] { "LFPG_09R", 49.0209, 2.5331, "LFPG_27L", 49.0225, 2.5696 },
		new object[] { "LFPG_08L", 48.9961, 2.5563, "LFPG_26R", 48.9980, 2.5928 },
		new object[] { "LFPG_08R", 48.9929, 2.5501, "LFPG_26L", 48.9958, 2.6073 },
		new object[] { "LFPO_02", 48.7184, 2.3831, "LFPO_20", 48.7386, 2.3923 },
		new object[] { "LFPO_06", 48.7252, 2.3412, "LFPO_24", 48.7403, 2.3859 },
		new object[] { "LFPO_08", 48.7279, 2.3095, "LFPO_26", 48.7338, 2.3539 },
	};
	static readonly Dictionary<string, float> elevation = new Dictionary<string, float> { { "LFPG", 119f }, { "LFPO", 89f } };

	// The routes of NewApproachingVector: one per departure and arrival of the mission files.
	static readonly string[][] routes = {
		new[] { "LFPG_27L", "LFPO_26" }, new[] { "LFPO_24", "LFPG_27R" }, new[] { "LFPG_09L", "LFPO_24" }, new[] { "LFPO_06", "LFPG_27R" },
	};

	// Body materials, one per aircraft; the menu's livery changes their texture.
	static Material[] materials;
	static readonly Flare flareBig = new Flare { name = "FlareBig" }, flareSmall = new Flare { name = "FlareSmall" };

	public static void Register() {
		materials = Array.ConvertAll(specs, s => new Material(Shader.Find("Diffuse")) { name = s.name + "_Body" });
		entered.Clear();
		lastSphere = null;
		Host.RegisterScene("Splash", BuildSplash);
		Host.RegisterScene("Loading", BuildLoading);
		Host.RegisterScene("MainMenu", BuildMainMenu);
		Host.RegisterScene("CenaBoeing", BuildFlight);
		Host.RegisterScene("Tutorial", BuildFlight);
		for (int i = 0; i < specs.Length; i++) {
			Spec spec = specs[i];
			Material material = materials[i];
			Host.RegisterPrefab("Aircraft/" + spec.name, () => BuildAircraft(spec, material));
		}
		// The terrain pieces TerrainStarter loads, 4 x 4 of 15000 m, named column x row.
		foreach (string piece in TerrainPieces) {
			Host.RegisterPrefab("TerrainRaw/Mobile/" + piece, () => TerrainPiece(piece));
		}
	}

	// ---- helpers the example and the tests share

	// What NGUI does on a click: OnClick to the object's components.
	public static void Click(string objectName) {
		GameObject.Find(objectName).SendMessage("OnClick");
	}

	// What NGUI does when the player moves a slider: the new value, then onValueChange to its receiver.
	public static void Slide(string slider, string receiver, float value) {
		GameObject.Find(slider).GetComponent<UISlider>().value = value;
		GameObject.Find(receiver).SendMessage("onValueChange");
	}

	// A click (or, on a handheld, a touch) on a replay button, where the replay camera shows it.
	public static void Tap(Transform button, bool touch = false) {
		Camera camera = ReplayManager.sharedInstance().currentCamera;
		Vector3 v = button.position - camera.transform.position;
		float tan = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
		Vector2 point = new Vector2((v.x / (v.z * tan * camera.aspect) + 1) / 2 * Screen.width, (v.y / (v.z * tan) + 1) / 2 * Screen.height);
		if (touch) {
			Host.Touches = new[] { new Touch { position = point, phase = TouchPhase.Began } };
		} else {
			Host.MousePosition = point;
			Host.SetMouseButton(0, true);
		}
		Host.Step();
		Host.Touches = new Touch[0];
		Host.SetMouseButton(0, false);
	}

	// The menu is up once it shows the saved aircraft.
	public static bool MenuReady() {
		MainMenuController menu = UnityEngine.Object.FindObjectOfType<MainMenuController>();
		return menu != null && menu.aircraftList != null && MainMenuController.GetCurrentAircraftName() != string.Empty;
	}

	// Steps frames until the condition holds or the game-time limit passes; true if it held.
	public static bool RunUntil(Func<bool> condition, float seconds) {
		for (float t = 0; t < seconds; t += Host.FrameTime) {
			if (condition()) {
				return true;
			}
			Host.Step();
		}
		return condition();
	}

	// What Unity's physics does after a frame and the engine stand-in leaves to the host: the menu's NPC aircraft falls
	// onto the flat ground and the spawn-point triggers it enters reach the menu's TriggerListener (once the menu has
	// added it) by name; a city tile's trigger gets OnTriggerEnter when the aircraft's sphere reaches it. Each trigger
	// once per entry.
	static readonly HashSet<BoxCollider> entered = new HashSet<BoxCollider>();
	static SphereCollider lastSphere;
	static Vector3 sphereAt;

	public static void Physics() {
		NPCController npc = UnityEngine.Object.FindObjectOfType<NPCController>();
		TriggerListener listener = UnityEngine.Object.FindObjectOfType<TriggerListener>();
		if (npc != null) {
			Rigidbody body = npc.rigidbody;
			Vector3 p = npc.transform.position, v = body.velocity;
			if (!body.isKinematic) v.y -= 9.81f * Time.deltaTime;
			if (p.y <= 0) {
				p.y = 0;
				v.y = Mathf.Max(v.y, 0);
				npc.transform.position = p;
			}
			body.velocity = v;
			Host.SetGrounded(npc.gameObject, p.y <= 0.01f);
		}
		GameObject aircraftSphere = GameObject.Find("AirplaneColisor");
		SphereCollider sphere = aircraftSphere == null ? null : aircraftSphere.GetComponent<SphereCollider>();
		// The tiles stand still: without the NPC, only a move of the sphere can make it enter one.
		bool sphereMoved = sphere != null && (sphere != lastSphere || sphere.transform.position != sphereAt);
		if (sphereMoved) {
			lastSphere = sphere;
			sphereAt = sphere.transform.position;
		} else if (npc == null) {
			return;
		}
		foreach (BoxCollider box in UnityEngine.Object.FindObjectsOfType<BoxCollider>()) {
			bool npcIn = npc != null && listener != null && Reaches(box, npc.transform.position, 0);
			bool sphereIn = sphere != null && Reaches(box, sphere.transform.position, sphere.radius);
			if (!box.isTrigger || !(npcIn || sphereIn)) {
				entered.Remove(box);
			} else if (entered.Add(box)) {
				if (npcIn) listener.gameObject.SendMessage("OnTrigger" + box.name, npc.gameObject);
				else box.SendMessage("OnTriggerEnter", sphere);
			}
		}
	}

	// A sphere (a point at radius 0) reaches a box when the box's nearest point to its centre is within the radius.
	static bool Reaches(BoxCollider box, Vector3 centre, float radius) {
		Vector3 half = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
		Vector3 d = Quaternion.Inverse(box.transform.rotation) * (centre - box.transform.TransformPoint(box.center));
		Vector3 outside = new Vector3(Mathf.Max(Mathf.Abs(d.x) - half.x, 0), Mathf.Max(Mathf.Abs(d.y) - half.y, 0), Mathf.Max(Mathf.Abs(d.z) - half.z, 0));
		return outside.magnitude <= radius;
	}

	public static GameObject Obj(string name, GameObject parent) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
		}
		return go;
	}

	static GameObject Obj(string name, GameObject parent, Vector3 localPosition) {
		GameObject go = Obj(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	static GameObject Inactive(GameObject go) {
		go.SetActive(false);
		return go;
	}

	static UISprite Sprite(string name, GameObject parent) {
		return Obj(name, parent).AddComponent<UISprite>();
	}

	static UILabel Label(string name, GameObject parent) {
		return Obj(name, parent).AddComponent<UILabel>();
	}

	// An NGUI button whose click sends function to target.
	static GameObject Button(string name, GameObject parent, GameObject target, string function) {
		GameObject go = Obj(name, parent);
		go.AddComponent<UISprite>();
		go.AddComponent<UIButton>();
		NGUIButtonListener listener = go.AddComponent<NGUIButtonListener>();
		listener.target = target;
		listener.functionTarget = function;
		return go;
	}

	static Camera NewCamera(string name, GameObject parent, bool enabled) {
		Camera camera = Obj(name, parent).AddComponent<Camera>();
		camera.enabled = enabled;
		return camera;
	}

	static GameObject Marker(string name, string tag) {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	// ---- scenes

	public static void BuildSplash() {
		Obj("Splash", null).AddComponent<SplashController>();
		// The store lives from the first scene on (DontDestroyOnLoad).
		Obj("UnibillController", null).AddComponent<UnibillController>();
		// The publishing settings, read once and kept across scenes.
		Obj("PublishSettingsController", null).AddComponent<PublishSettingsController>();
	}

	public static void BuildLoading() {
		GameObject root = Obj("Loading", null);
		LoadingScene loading = root.AddComponent<LoadingScene>();
		loading.completion = Obj("Completion", root).AddComponent<TextMesh>();
		loading.completionCena = Obj("CompletionCena", root).AddComponent<TextMesh>();
		loading.completionBar = Obj("CompletionBar", root);
		loading.ajaxLoading = Obj("AjaxLoading", root).transform;
	}

	public static void BuildMainMenu() {
		GameObject menu = Obj("MainMenu", null);
		MainMenuController controller = menu.AddComponent<MainMenuController>();
		AircraftMainMenuGroupManager groups = menu.AddComponent<AircraftMainMenuGroupManager>();
		groups.listOfMainMenuGroup = new MainMenuGroup[] {
			new MainMenuGroup { listOfPrefabNames = new[] { AircraftInfo.C172, AircraftInfo.L60XR, AircraftInfo.MQ9 } },
			new MainMenuGroup { listOfPrefabNames = new[] { AircraftInfo.A320, AircraftInfo.B757, AircraftInfo.B777 } },
			new MainMenuGroup { listOfPrefabNames = new[] { AircraftInfo.B747, AircraftInfo.B747CARGO, AircraftInfo.A380, AircraftInfo.SPACEBUS } },
		};

		CustomAircraftController custom = Obj("CustomAircraftController", null).AddComponent<CustomAircraftController>();
		custom.listOfAircraftMaterial = materials;

		// The terminal: one parking spot per aircraft, 80 m apart.
		GameObject spawnPoints = Obj("SpawnPoints", null);
		for (int i = 0; i < specs.Length; i++) {
			TerminalSpawnPoint point = Obj("SpawnPoint_" + specs[i].name, spawnPoints, new Vector3(i * 80f, 0, 0)).AddComponent<TerminalSpawnPoint>();
			point.transform.localEulerAngles = new Vector3(0, 180, 0);
			point.listOfGrantedsAircrafts = new[] { specs[i].name };
		}
		controller.spawnPointsContainer = spawnPoints.transform;

		Camera mainCamera = NewCamera("Main Camera", null, false);
		mainCamera.gameObject.tag = "MainCamera";

		GameObject ui = Obj("UI Root", null);
		NewCamera("UI Root Camera", ui, false).orthographic = true;

		controller.mainBarGrid = Obj("MainBarGrid", Obj("MainBar", ui)).AddComponent<UIGrid>();
		controller.listOfMainBarItemOrganization = new[] {
			MainMenuController.AIRCRAFT_BUTTONS, InAppManager.IAP_PACK_COMERCIAL, InAppManager.IAP_UNLOCK_ALL_AIRCRAFT_LIVERIES_AND_MISSION,
			MainMenuController.BUTTON_REMOVE_ADS, MainMenuController.BUTTON_RESTORE_PURCHASES,
		};
		controller.prefabMainBarButton = MainBarButtonPrefab();

		// The livery bar reuses its inactive slots, one per livery.
		controller.liveryBarGrid = Obj("LiveryBarGrid", Obj("LiveryBar", ui)).AddComponent<UIGrid>();
		for (int i = 0; i < 4; i++) {
			GameObject slot = Inactive(Button("LiverySlot_" + i, controller.liveryBarGrid.gameObject, null, null));
			slot.AddComponent<UITexture>();
			Sprite(MainMenuController.SPRITE_ICON, slot);
			Sprite(MainMenuController.SELECTED_OVERLAY, slot);
		}

		controller.missionsGrid = Obj("MissionsGrid", Obj("Missions", ui)).AddComponent<UIGrid>();
		controller.missionsGrid.arrangement = UIGrid.Arrangement.Vertical;
		controller.prefabListOfMissionsButton = MissionButtonPrefab();

		controller.buttonFlyNow = Button("ButtonFlyNow", ui, menu, "OnButtonFlyNowClicked");
		controller.buttonBuyNow = Button("ButtonBuyNow", ui, menu, "OnButtonBuyNowClicked");
		Label("LabelPrice", controller.buttonBuyNow);
		controller.buttonQuit = Button("ButtonQuit", ui, menu, "OnButtonQuitClicked");
		// On a handheld the quit button hides; the device's back button quits.
		Obj("DeviceBackButton", ui).AddComponent<DeviceBackButton>().action = DeviceBackButton.Action.exit;
		controller.buttonMoreGas = Button("ButtonMoreGas", ui, menu, "OnButtonMoreGasClicked");
		controller.fuelIndicator = Sprite("FuelIndicator", ui);
		controller.lableAircraftName = Label("LabelAircraftName", ui);

		GameObject offer = Obj("Offer", ui);
		OfferController offerController = offer.AddComponent<OfferController>();
		offerController.offerPanel = Inactive(Obj("OfferPanel", offer));
		offerController.listOfBanners = new GameObject[] {
			Obj("BannerB747", offerController.offerPanel), Obj("BannerRemoveAds", offerController.offerPanel),
			Obj("BannerAllAircraft", offerController.offerPanel), Obj("BannerAllProducts", offerController.offerPanel),
			Obj("BannerRefuel", offerController.offerPanel),
		};
		Button("ButtonOfferBuy", offerController.offerPanel, offer, "OnButtonBuyNowClicked");
		Button("ButtonOfferClose", offerController.offerPanel, offer, "OnCloseButtonClicked");

		// The pack pop-up for a locked aircraft: its camera hangs on the aircraft camera while it shows.
		NewCamera("Aircraft Camera", null, true);
		PopUpBuyPackController pack = Obj("PopUpBuyPack", ui).AddComponent<PopUpBuyPackController>();
		pack.popupCamera = NewCamera("PopUpCamera", pack.gameObject, true);
		pack.popUpBuyAircraft = Obj("PopUpBuyAircraft", pack.popupCamera.gameObject);
		pack.labelAircraftName = Label("LabelPackAircraftName", pack.popUpBuyAircraft);
		pack.labelPackName = Label("LabelPackName", pack.popUpBuyAircraft);
		pack.labelListOfAircraft = Label("LabelListOfAircraft", pack.popUpBuyAircraft);
		pack.labelAircraftPrice = Label("LabelAircraftPrice", pack.popUpBuyAircraft);
		pack.labelPackPrice = Label("LabelPackPrice", pack.popUpBuyAircraft);
		pack.packSmall = PackPicture("PackSmall", "smallpack", pack.popUpBuyAircraft, menu);
		pack.packComercial = PackPicture("PackComercial", InAppManager.IAP_PACK_COMERCIAL, pack.popUpBuyAircraft, menu);
		pack.packCargo = PackPicture("PackCargo", "cargopack", pack.popUpBuyAircraft, menu);
		pack.packJet = PackPicture("PackJet", "armypack", pack.popUpBuyAircraft, menu);
		Button("ButtonClosePopUp", pack.popUpBuyAircraft, pack.gameObject, "onButtonClosePopUpClicked");
		Inactive(pack.popupCamera.gameObject);

		// The menu camera flies a sequence of shots around the aircraft shown.
		GameObject player = Obj("CameraAnimationPlayer", null);
		controller.cameraAnimationPlayer = player.AddComponent<CameraAnimationPlayer>();
		controller.cameraAnimationPlayer.spawnPoint01 = BuildTraffic();
		CameraAnimator animator = Obj("CameraAnimator", null).AddComponent<CameraAnimator>();
		animator.cameraToAnimate = mainCamera;
		animator.eventChangeCameraTarget = player;
		animator.eventChangeCameraTargetFunction = "OnChangeCamera";
		foreach (Spec spec in specs) {
			animator.listOfCameraPivotsController.Add(CameraSequence(spec));
		}
	}

	// The NPC traffic's taxi paths, (metres along the runway, metres to its left) per waypoint: landing from SpawnPoint_2
	// to the stand, takeoff from the stand to the runway's start.
	static readonly float[,] landingPath = {
		{ 400, 0 }, { 420, 20 }, { 430, 50 }, { 430, 80 }, { 400, 100 }, { 360, 100 }, { 320, 100 }, { 280, 100 }, { 240, 100 },
		{ 200, 100 }, { 180, 130 }, { 180, 170 },
	};
	static readonly float[,] takeoffPath = {
		{ 140, 170 }, { 110, 170 }, { 80, 170 }, { 50, 170 }, { 20, 170 }, { -10, 170 }, { -40, 170 }, { -70, 160 }, { -90, 140 },
		{ -100, 110 }, { -100, 80 }, { -100, 50 }, { -95, 30 }, { -85, 15 }, { -75, 5 }, { -65, 0 }, { -60, 0 }, { -55, 0 },
		{ -50, 0 }, { -45, 0 }, { -40, 0 }, { -30, 0 }, { -20, 0 },
	};
	// The spawn-point triggers SpawnPoint_01..17: where each sits, on SpawnPoint_1 (S) or on a waypoint of the landing (L)
	// or takeoff (T) path, the one its TriggerListener handler starts the path from (02 so on SpawnPoint_2).
	static readonly string[] triggers = { "S1", "L1", "L7", "L12", "T16", "T23", "T12", "T8", "T1", "T1", "T1", "T1", "T1", "T1", "T1", "T1", "T12" };

	// An A320 lands, taxis to its stand, waits, taxis out and takes off, over and over, on a runway south of the terminal
	// on heading 85.4 (NPCController holds it on takeoff). Returns SpawnPoint_1, where each lap starts, 20 m above the runway.
	static GameObject BuildTraffic() {
		Vector3 origin = new Vector3(-200, 0, -600), along = Quaternion.Euler(0, 85.4f, 0) * Vector3.forward, left = Quaternion.Euler(0, -4.6f, 0) * Vector3.forward;
		Func<float, float, Vector3> at = (a, l) => origin + along * a + left * l;
		GameObject spawnPoint1 = Obj("SpawnPoint_1", null, at(0, 0) + new Vector3(0, 20, 0));
		spawnPoint1.transform.eulerAngles = new Vector3(0, 85.4f, 0);
		Obj("SpawnPoint_2", null, at(400, 0));
		Obj("ReferenceLandingPoint", null, at(2000, 0));
		Obj("ReferenceTakeoffPoint", null, at(3000, 0) + new Vector3(0, 300, 0));

		const string name = AircraftInfo.A320;
		GameObject[] paths = { Obj("NPCPath_" + name + "_Landing", null), Obj("NPCPath_" + name + "_Takeoff", null) };
		float[][,] points = { landingPath, takeoffPath };
		for (int p = 0; p < 2; p++) {
			paths[p].AddComponent<NPCPath>();
			for (int i = 0; i < points[p].GetLength(0); i++) {
				Obj("WayPoint_" + (i + 1), paths[p], at(points[p][i, 0], points[p][i, 1])).AddComponent<WayPoint>();
			}
		}
		for (int i = 0; i < triggers.Length; i++) {
			Transform on = triggers[i] == "S1" ? spawnPoint1.transform : paths[triggers[i][0] == 'L' ? 0 : 1].transform.Find("WayPoint_" + triggers[i].Substring(1));
			GameObject trigger = Obj("SpawnPoint_" + (i + 1).ToString("00"), null, on.position);
			BoxCollider box = trigger.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(20, 10, 20);
		}

		GameObject npc = Obj(name, null, spawnPoint1.transform.position);
		npc.transform.rotation = spawnPoint1.transform.rotation;
		npc.AddComponent<Rigidbody>();
		AircraftInfo info = npc.AddComponent<AircraftInfo>();
		info.aircraftName = "Airbus A320";
		info.aircraftType = AircraftInfo.AircraftType.Medium;
		npc.AddComponent<NPCController>();
		Host.AddClip(Obj(name + "_Model", Obj("Model", npc)).AddComponent<Animation>(), "Gear", 1);
		GameObject wheels = Obj("Wheels", npc);
		SpiningWheels spin = wheels.AddComponent<SpiningWheels>();
		spin.wheels = new Transform[3];
		string[] wheelNames = { "Front", "Left", "Right" };
		for (int i = 0; i < 3; i++) {
			spin.wheels[i] = Obj(wheelNames[i], wheels, new Vector3(i == 0 ? 0 : i == 1 ? -3 : 3, -1, i == 0 ? 10 : 0)).transform;
			spin.wheels[i].gameObject.AddComponent<WheelCollider>();
		}
		Obj("CG", Obj("Dynamics", npc));
		return spawnPoint1;
	}

	// A pack's picture with its buy button: named after the product and tagged as a buy button, the menu buys it.
	static GameObject PackPicture(string name, string productId, GameObject parent, GameObject menu) {
		GameObject picture = Obj(name, parent);
		GameObject buy = Button(productId, picture, menu, "OnMainBarButtonClicked");
		buy.tag = MainMenuController.BUTTON_BUY;
		buy.GetComponent<NGUIButtonListener>().buttonType = MainMenuController.ButtonType.pack;
		return Inactive(picture);
	}

	static Sequence CameraSequence(Spec spec) {
		float size = spec.type == AircraftInfo.AircraftType.Light ? 1f : spec.type == AircraftInfo.AircraftType.Medium ? 3f : 4f;
		Sequence sequence = new Sequence { sequenceName = spec.name };
		sequence.listOfCameraPivots.Add(new CameraPivot { pivotName = "Orbit", animationType = CameraPivot.AnimationType.rotate_look_at,
			pivotPosition = new Vector3(0, 3, -14) * size, axisRotationSpeed = new Vector3(0, 12, 0), time = 8, fieldOfView = 50 });
		sequence.listOfCameraPivots.Add(new CameraPivot { pivotName = "Front", animationType = CameraPivot.AnimationType.look_at,
			pivotPosition = new Vector3(6, 2, 16) * size, time = 6 });
		sequence.listOfCameraPivots.Add(new CameraPivot { pivotName = "Flyby", animationType = CameraPivot.AnimationType.linear_move_look_at,
			pivotPosition = new Vector3(-10, 1, -20) * size, linearSpeed = new Vector3(0, 0, 2), time = 6, fieldOfView = 45 });
		return sequence;
	}

	static GameObject MainBarButtonPrefab() {
		GameObject button = Button("MainBarButton", null, null, null);
		button.AddComponent<UICenterOnClick>();
		Sprite("SpriteBuy", button);
		Sprite("SpriteOwned", button);
		Sprite(MainMenuController.SELECTED_OVERLAY, button).enabled = false;
		return Asset(button);
	}

	static GameObject MissionButtonPrefab() {
		GameObject button = Button("MissionButton", null, null, "OnButtonMissionClicked");
		Label(MainMenuController.MISSION_LABEL_HOUR, button);
		Label(MainMenuController.MISSION_LABEL_FLIGHT, button);
		Label(MainMenuController.MISSION_LABEL_FROM, button);
		Label(MainMenuController.MISSION_LABEL_TO, button);
		Sprite(MainMenuController.MISSION_ICON_LOCKER, button);
		Sprite(MainMenuController.MISSION_SELECTION_MARK, button);
		return Asset(button);
	}

	// CenaBoeing, and Tutorial: the airports, the mission, the route rings and the cockpit HUD.
	public static void BuildFlight() {
		AirportManager airportManager = Obj("AirportManager", null).AddComponent<AirportManager>();
		airportManager.airports = new GameObject[] { Inactive(Obj("LFPG", null)), Inactive(Obj("LFPO", null)) };
		foreach (object[] runway in runways) {
			Vector3 a, b;
			Mission.GetRealWorldPoint(out a, (float)(double)runway[1], (float)(double)runway[2]);
			Mission.GetRealWorldPoint(out b, (float)(double)runway[4], (float)(double)runway[5]);
			string airport = ((string)runway[0]).Substring(0, 4);
			a.y = b.y = elevation[airport];
			GameObject parent = airportManager.airports[airport == "LFPG" ? 0 : 1];
			RunwayEnd((string)runway[0], parent, a, b);
			RunwayEnd((string)runway[3], parent, b, a);
		}

		MissionCreator missionCreator = Obj("MissionCreator", null).AddComponent<MissionCreator>();
		missionCreator.aviaoSelecionado = MissionCreator.Aviao.C172;
		missionCreator.LFPG_Astar = TaxiRoutePrefab("LFPG_Astar");
		missionCreator.LFPO_Astar = TaxiRoutePrefab("LFPO_Astar");
		missionCreator.waypointRing = Asset(Marker("WaypointRing", "Untagged"));

		NewApproachingVector approach = Obj("NewApproachingVector", null).AddComponent<NewApproachingVector>();
		approach.wayPointPrefab = Asset(Marker("Waypoint", "Untagged"));
		approach.ring = Asset(Marker("GoalRing", "Untagged"));
		foreach (string[] route in routes) {
			ConfigBezier config = Obj("Route_" + route[0] + "_" + route[1], approach.gameObject).AddComponent<ConfigBezier>();
			config.runwayTakeoff = (AirportManager.AirportRunways)Enum.Parse(typeof(AirportManager.AirportRunways), route[0]);
			config.runwayLanding = (AirportManager.AirportRunways)Enum.Parse(typeof(AirportManager.AirportRunways), route[1]);
		}

		// The control tower: its beacon turns; its floodlight and lamp follow the time of day.
		GameObject tower = Obj("ControlTower", null, new Vector3(300, 0, 300));
		Obj("Beacon", tower, new Vector3(0, 60, 0)).AddComponent<TowerRotatingLight>().rotation = new Vector3(0, 3, 0);
		GameObject floodlight = Obj("Floodlight", tower, new Vector3(0, 50, 0));
		floodlight.AddComponent<Light>();
		floodlight.AddComponent<TimeOfTheDay>();
		Obj("Lamp", floodlight);

		// The sound Loading paused comes back 3 s into the flight.
		Obj("AudioListenerDelay", null).AddComponent<AudioListenerDelay>();

		BuildHud(missionCreator);
		BuildCity();
	}

	static readonly string[] TerrainPieces = {
		"0x0", "0x1", "0x2", "0x3", "1x0", "1x1", "1x2", "1x3", "2x0", "2x1", "2x2", "2x3", "3x0", "3x1", "3x2", "3x3",
	};

	// The city: building tiles (BuildingCreator lays them out and makes the aircraft's sphere), a street tile,
	// and the terrain placeholders TerrainStarter fills with the pieces, one every 0.25 s.
	static void BuildCity() {
		// On the "Ignore Raycast" layer, which the tiles and the aircraft's sphere take from it: the shadow's ray down passes them.
		BuildingCreator buildings = Obj("BuildingCreator", null).AddComponent<BuildingCreator>();
		buildings.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		buildings.listOfMaterials = new Material[3];
		for (int i = 0; i < 3; i++) {
			buildings.listOfMaterials[i] = new Material(Shader.Find("Diffuse")) { name = "Building_" + i };
		}
		StreetCreator streets = Obj("StreetCreator", null).AddComponent<StreetCreator>();
		streets.listOfMaterials = new[] { new Material(Shader.Find("Diffuse")) { name = "Street" } };
		// The street tile near LFPG (tile 193 of the building grid: column 12, row 13).
		StreetColisor street = Obj("Streets-193", streets.gameObject, new Vector3(3752.7f * 12.5f - 30023, 0, 3780.7f * 13.5f - 30301)).AddComponent<StreetColisor>();
		street.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		street.filename = "OSM/Streets-193.bytes";
		street.tamanhoBox = new Vector3(3752.7f, 1, 3780.7f);
		street.createBoxColider();

		GameObject terrains = Obj("Terrains", null);
		TerrainStarter starter = terrains.AddComponent<TerrainStarter>();
		starter.terrains = Array.ConvertAll(TerrainPieces, piece => Obj(piece, terrains,
			new Vector3(-30000 + 15000 * (piece[0] - '0'), 0, -30000 + 15000 * (3 - (piece[2] - '0')))));
	}

	static GameObject TerrainPiece(string name) {
		GameObject piece = Obj(name, null);
		piece.AddComponent<Terrain>().terrainData = new TerrainData();
		return piece;
	}

	static GameObject Asset(GameObject go) {
		Host.MakeAsset(go);
		return go;
	}

	// A runway end at its threshold, facing the other end, with the runway surface as its child.
	static void RunwayEnd(string name, GameObject airport, Vector3 threshold, Vector3 otherEnd) {
		GameObject end = Obj(name, airport);
		end.transform.position = threshold;
		end.transform.LookAt(otherEnd);
		float length = Vector3.Distance(threshold, otherEnd);
		BoxCollider surface = Obj("Runway", end, new Vector3(0, 0, length / 2)).AddComponent<BoxCollider>();
		surface.transform.localRotation = Quaternion.identity;
		surface.size = new Vector3(45, 1, length);
		// The approach slope lights (PAPI) left of the touchdown zone, four lenses across.
		PAPI_Script papi = Obj("PAPI", end, new Vector3(-40, 0, 300)).AddComponent<PAPI_Script>();
		papi.materialWhite = new Material(Shader.Find("Self-Illumin/Diffuse")) { name = "PAPI_White" };
		papi.materialRed = new Material(Shader.Find("Self-Illumin/Diffuse")) { name = "PAPI_Red" };
		GameObject[] lenses = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			lenses[i] = Obj("L" + i, papi.gameObject, new Vector3(-10 * i, 0, 0));
			lenses[i].AddComponent<MeshRenderer>();
			lenses[i].transform.localScale = new Vector3(10, 10, 10);
		}
		papi.L0 = lenses[0]; papi.L1 = lenses[1]; papi.L2 = lenses[2]; papi.L3 = lenses[3];
	}

	static GameObject TaxiRoutePrefab(string name) {
		GameObject route = Obj(name, null);
		route.AddComponent<Pathfinding>();
		return Asset(route);
	}

	static void BuildHud(MissionCreator missionCreator) {
		GameObject hud = Obj("HUD", null);
		NewCamera("HUD Camera", hud, true).orthographic = true;
		missionCreator.missionCompletedText = Inactive(Obj("MissionCompleted", hud));

		GameObject instruments = Obj("Instruments", hud);
		InfosOnCockpit infos = Obj("InfosOnCockpit", instruments).AddComponent<InfosOnCockpit>();
		infos.lblInfoSpeed = Label("LabelSpeed", infos.gameObject);
		infos.lblInfoAltitude = Label("LabelAltitude", infos.gameObject);
		// The outside view's gauges: vertical speed needle, horizon (roll turns the case, pitch the ball), turn coordinator.
		VerticalSpeed vertical = Obj("VerticalSpeed", instruments).AddComponent<VerticalSpeed>();
		vertical.ponteiro1 = Obj("VerticalSpeedNeedle", vertical.gameObject).transform;
		GameObject horizon = Obj("Horizon", instruments);
		horizon.AddComponent<HorizonMeter>().inclinometer = Obj("HorizonBall", horizon);
		TurnScript turn = Obj("TurnCoordinator", instruments).AddComponent<TurnScript>();
		turn.aircraft = Obj("TurnAircraft", turn.gameObject);
		turn.pointer = Obj("TurnPointer", turn.gameObject);
		turn.maxMovementPointer = 40;

		GameObject controls = Obj("Controls", hud);
		Obj("JoystickController", controls).AddComponent<JoystickController>();
		GameObject throttleObject = Obj("Throttle", controls);
		ThrottleController throttle = throttleObject.AddComponent<ThrottleController>();
		throttle.areaOneEngine = Obj("ThrottleSlider", throttleObject);
		throttle.areaOneEngine.AddComponent<UISlider>();
		throttle.colorBar = Sprite("ThrottleBar", throttleObject);
		GameObject rudder = Obj("Rudder", controls);
		rudder.AddComponent<UISlider>().value = 0.5f;
		rudder.AddComponent<RudderController>();

		GameObject manche = Obj("Manche", controls);
		GUITexture mancheBkg = Obj("MancheBkg", manche).AddComponent<GUITexture>();
		mancheBkg.pixelInset = new Rect(40, 40, 200, 200);
		GameObject lever = Obj("MancheLever", manche);
		GUITexture mancheLever = lever.AddComponent<GUITexture>();
		mancheLever.pixelInset = new Rect(110, 110, 60, 60);
		lever.AddComponent<JoystickManche>();

		// The gear controller switches itself and its button off, the door one only itself (it is its button).
		GearController gear = Obj("GearController", controls).AddComponent<GearController>();
		gear.buttonLandingGear = Button("ButtonLandingGear", controls, gear.gameObject, "clicked").GetComponent<UIButton>();
		GameObject doorButton = Button("ButtonOpenDoor", controls, null, "clicked");
		doorButton.GetComponent<NGUIButtonListener>().target = doorButton;
		doorButton.AddComponent<OpenDoorController>().buttonOpenDoor = doorButton.GetComponent<UIButton>();
		BreakManager brake = Obj("BreakManager", controls).AddComponent<BreakManager>();
		brake.buttonBreak = Button("ButtonBrake", controls, brake.gameObject, "breakAircraft").GetComponent<UIButton>();
		GameObject changeCamera = Obj("ChangeCameraController", controls);
		changeCamera.AddComponent<ChangeCameraController>();
		Button("ButtonCamera", controls, changeCamera, "clicked");
		GameObject centerView = Obj("CenterViewController", controls);
		centerView.AddComponent<CenterViewController>();
		Button("ButtonCenterView", controls, centerView, "clicked");
		GameObject skip = Button("ButtonSkip", controls, null, "OnClicked");
		skip.GetComponent<NGUIButtonListener>().target = skip;
		skip.AddComponent<SkipTaxingController>();
		GameObject warp = Button("ButtonWarp", controls, null, "warp");
		warp.GetComponent<NGUIButtonListener>().target = warp;
		warp.AddComponent<SkipToEndMission>();

		// The minimap scrolls a blank map texture.
		GameObject minimap = Obj("Minimap", hud);
		TGMinimap2 map = minimap.AddComponent<TGMinimap2>();
		map.map = new Material(Shader.Find("Unlit/Texture"));
		map.map.mainTextureScale = new Vector2(0.2f, 0.2f);
		map.mapObject = Obj("MinimapMap", minimap);
		map.mapObject.AddComponent<MeshRenderer>().sharedMaterial = map.map;
		map.texture2d = new Texture2D(256, 256);
		map.playerPin = Obj("PlayerPin", minimap).transform;
		map.miniMapCamera = NewCamera("MinimapCamera", minimap, true);
		map.miniMapCamera.orthographic = true;
		// Its square view in the top-right corner, framed; touch buttons in its lower corners zoom
		// the map, whose waypoint pin keeps its size.
		map.miniMapCamera.gameObject.AddComponent<CameraSquareSize>();
		MinimapEdge edge = Obj("MinimapEdge", minimap).AddComponent<MinimapEdge>();
		edge.guiTexture = edge.gameObject.AddComponent<GUITexture>();
		edge.currentCamera = map.miniMapCamera;
		Obj("TouchManager", minimap).AddComponent<TGTouchManager>();
		TGKeepScale waypointPin = Obj("WaypointPin", map.mapObject).AddComponent<TGKeepScale>();
		foreach (float increment in new[] { 0.5f, -0.5f }) {
			TGZoomButtons zoom = Obj(increment > 0 ? "ZoomIn" : "ZoomOut", map.miniMapCamera.gameObject, new Vector3(3.5f * increment * 2, -3.5f, 1)).AddComponent<TGZoomButtons>();
			zoom.gameObject.AddComponent<BoxCollider>();
			zoom.terrain = map.mapObject;
			zoom.increment = increment;
			zoom.waypoint = waypointPin;
		}

		// The tips: one typed on the first starts, the mission tip scrolled across the HUD camera's view on a bar.
		TipWheaterController tip = Obj("LabelTip", hud).AddComponent<TipWheaterController>();
		tip.label = tip.gameObject.AddComponent<UILabel>();
		tip.toWrite = "Tip: press the camera button to change the view";
		MissionTip missionTip = Obj("MissionTip", hud).AddComponent<MissionTip>();
		missionTip.cam = hud.transform.Find("HUD Camera").GetComponent<Camera>();
		missionTip.text = Obj("MissionTipText", missionTip.gameObject).AddComponent<TextMesh>();
		missionTip.text.gameObject.AddComponent<MeshRenderer>();
		missionTip.text.text = "Aqui vem o texto falando sobre a missao atual";
		missionTip.tipBar = Obj("MissionTipBar", missionTip.gameObject);

		GameObject pauseObject = Obj("Pause", hud);
		PauseController pause = pauseObject.AddComponent<PauseController>();
		Button("ButtonPause", controls, pauseObject, "enablePause");
		// On a handheld the device's back button pauses and resumes.
		DeviceBackButton back = pauseObject.AddComponent<DeviceBackButton>();
		back.action = DeviceBackButton.Action.custom;
		back.targetObject = pauseObject;
		back.functionTarget = "enablePause";
		pause.pauseMenu = Inactive(Obj("PauseMenu", hud));
		pause.labelAccelerometer = Sprite("LabelAccelerometer", pause.pauseMenu);
		pause.labelVirtualJoystick = Sprite("LabelVirtualJoystick", pause.pauseMenu);
		pause.changeControlButton = Button("ButtonChangeControl", pause.pauseMenu, pauseObject, "changeControl");
		Button("ButtonResume", pause.pauseMenu, pauseObject, "resumeGame");
		Button("ButtonExit", pause.pauseMenu, pauseObject, "exit");
		Obj("LabelMissionDescription", pause.pauseMenu).AddComponent<UILabel>().gameObject.AddComponent<MissionDescription>();
		pause.buttonCalibrateAccelerometerAndResume = Inactive(Button("ButtonCalibrate", hud, pauseObject, "recalibrate"));
		pause.minimap = minimap;
		pause.mancheBkg = mancheBkg;
		pause.mancheLever = mancheLever;
		map.pauseMinimapTexture = Obj("PauseMinimap", pause.pauseMenu).AddComponent<UITexture>();
		map.heroPause = Obj("HeroPause", map.pauseMinimapTexture.gameObject);

		// The replay screen waits, off, for a replay to be shown.
		ReplayManager replay = Obj("ReplayManager", hud).AddComponent<ReplayManager>();
		replay.minimap = minimap;
		replay.currentCamera = NewCamera("ReplayCamera", hud, true);
		GameObject replayScreen = Inactive(replay.currentCamera.gameObject);
		replay.labelReplay = Obj("LabelReplay", replayScreen).AddComponent<TextMesh>();
		replay.labelReplay.text = "Replay";
		ButtonsController buttons = replayScreen.AddComponent<ButtonsController>();
		buttons.currentCamera = replay.currentCamera;
		buttons.enabled = false;
		string[] functions = { "onButtonPlayClicked", "onButtonPauseClicked", "onButtonSpeedClicked", "onButtonMainMenuClicked" };
		buttons.listOfButtons = new Button[functions.Length];
		for (int i = 0; i < functions.Length; i++) {
			GameObject go = Obj("Replay_" + functions[i], replayScreen, new Vector3(-3 + 2 * i, -2, 10));
			go.AddComponent<BoxCollider>();
			buttons.listOfButtons[i] = go.AddComponent<Button>();
			buttons.listOfButtons[i].target = replay.gameObject;
			buttons.listOfButtons[i].targetFunction = functions[i];
		}
		// Pausing pauses the audio too, so that button clicks without a sound.
		buttons.listOfButtons[1].customTag = "nosound";
		buttons.clickSoundPrefab = Asset(Obj("ClickSound", null));
		replay.buttonPlay = buttons.listOfButtons[0].transform;
		replay.buttonPause = buttons.listOfButtons[1].transform;
		replay.buttonSpeed = buttons.listOfButtons[2].transform;
		replay.buttonsController = buttons;
	}

	// ---- prefabs

	static GameObject BuildAircraft(Spec spec, Material material) {
		GameObject root = new GameObject(spec.name);
		root.transform.position = new Vector3(0, 1.5f, 0);
		Rigidbody body = root.AddComponent<Rigidbody>();
		body.mass = spec.mass;
		root.AddComponent<Aircraft>();
		AircraftInfo info = root.AddComponent<AircraftInfo>();
		info.aircraftName = spec.title;
		info.aircraftType = spec.type;
		info.forcedVelocity = spec.liftoff * 1.3f;
		info.hasCockpit = spec.cockpit;
		info.throttleOnEngineExplosion = spec.engines == 1 ? 0f : 0.2f;
		root.AddComponent<AltimeterScript>();
		root.AddComponent<AirSpeed>();
		root.AddComponent<HeadingScript>();
		root.AddComponent<WindAudio>();
		root.AddComponent<BreakAircraft>();
		root.AddComponent<GearControl>();
		if (spec.name == AircraftInfo.SPACEBUS) {
			root.AddComponent<SpaceOpenDoor>();
		}
		ExplosionManager explosion = root.AddComponent<ExplosionManager>();
		explosion.explosion = Marker("Explosion", "Flames");
		explosion.flame = Marker("Flame", "Flames");
		explosion.flameOnBirdColision = Marker("FlameOnBirdColision", "Flames");

		// Dynamics: engines pushing 2 m/s² at full throttle, wings lifting the weight at liftoff speed.
		GameObject dynamics = Obj("Dynamics", root);
		for (int i = 0; i < spec.engines; i++) {
			Engine engine = Obj("Engine" + (i + 1), dynamics, new Vector3(spec.engines == 1 ? 0 : (i % 2 == 0 ? -1 : 1) * (3 + 4 * (i / 2)), 0, 2)).AddComponent<Engine>();
			engine.ForceAtMaxRPM = spec.mass * 2f / spec.engines;
			engine.gameObject.AddComponent<RMPEngine>();
			if (spec.engines > 1) {
				// A jet's exhaust: three particle emitters whose energy follows the engine's power.
				JetEngineManager exhaust = Obj("Exhaust", engine.gameObject).AddComponent<JetEngineManager>();
				exhaust.engine = engine;
				exhaust.emitterFire = Obj("Fire", exhaust.gameObject).AddComponent<ParticleEmitter>();
				exhaust.emitterCircle = Obj("Circle", exhaust.gameObject).AddComponent<ParticleEmitter>();
				exhaust.emitterFlash = Obj("Flash", exhaust.gameObject).AddComponent<ParticleEmitter>();
			}
		}
		foreach (string side in new[] { "Left", "Right" }) {
			Obj("Wing" + side, dynamics).AddComponent<Wing>().liftCoefficient = spec.mass * 9.81f / (spec.liftoff * spec.liftoff) / 2f;
			GameObject aileron = Obj("Aileron" + side, dynamics);
			aileron.tag = "AILERON";
			aileron.AddComponent<ControlSurface>();
		}
		GameObject elevator = Obj("Elevator", dynamics);
		elevator.tag = "ELEVATOR";
		elevator.AddComponent<ControlSurface>();
		GameObject rudder = Obj("Rudder", dynamics);
		rudder.tag = "RUDDER";
		rudder.AddComponent<ControlSurface>();
		Obj("CenterOfGravity", dynamics).AddComponent<CenterOfGravity>();

		GameObject model = Obj("Model", root);
		Obj("Body", model).AddComponent<MeshRenderer>().sharedMaterial = material;
		// The strobes' flares, corrected for the lens camera's distance and field of view.
		GameObject lights = Obj("Lights", model);
		lights.AddComponent<CorrectLens>();
		foreach (string side in new[] { "Left", "Right" }) {
			GameObject strobe = Obj("Strobe" + side, lights, new Vector3(side == "Left" ? -8 : 8, 0, 0));
			strobe.AddComponent<LensFlare>();
			CorrectLensOnAircraft lens = strobe.AddComponent<CorrectLensOnAircraft>();
			lens.changeFlare = true;
			lens.flareBig = flareBig;
			lens.flareSmall = flareSmall;
		}
		if (spec.engines == 1) {
			// The propeller's still and blurred blades.
			PropelerController propeller = Obj("Propeller", model, new Vector3(0, 0, 4)).AddComponent<PropelerController>();
			propeller.propeler = new Material(Shader.Find("Transparent/Diffuse")) { name = spec.name + "_Propeller" };
			propeller.propelerFast = new Material(Shader.Find("Transparent/Diffuse")) { name = spec.name + "_PropellerFast" };
		}
		if (spec.engines == 4) {
			// The inner ailerons follow the main one, the last of each side.
			MirrorAileron mirror = model.AddComponent<MirrorAileron>();
			mirror.leftAilerons = new[] { Obj("AileronLeftInner", model), dynamics.transform.Find("AileronLeft").gameObject };
			mirror.rightAilerons = new[] { Obj("AileronRightInner", model), dynamics.transform.Find("AileronRight").gameObject };
		}
		if (spec.cockpit) {
			// The panel: the vertical speed needle turns itself; the horizon ball turns (C172) or its tape shifts.
			GameObject panel = Obj("CockpitPanel", model, new Vector3(0, 1, 1.5f));
			Obj("VerticalSpeed", panel).AddComponent<VerticalSpeed>().isCockpit = true;
			HorizonMeter horizon = Obj("Horizon", panel).AddComponent<HorizonMeter>();
			horizon.isCockpit = true;
			horizon.inclinometer = Obj("HorizonBall", horizon.gameObject);
			horizon.isNotRotation = spec.name != AircraftInfo.C172;
			horizon.maxDeslocY = 0.3f;
		}
		GameObject shadow = Obj("Shadow", model);
		shadow.AddComponent<MeshRenderer>();
		shadow.AddComponent<ShadowManager>();
		foreach (string wheelName in new[] { "FrontWheel", "WheelLeft", "WheelRight" }) {
			GameObject wheel = Obj(wheelName, model);
			wheel.AddComponent<WheelCollider>();
			wheel.AddComponent<WheelSmokeBreak>();
			wheel.AddComponent<RotatingWheels>();
		}
		model.transform.Find("FrontWheel").gameObject.tag = "FRONT_WHEEL";

		// The aircraft's cameras start off; ChangeCameraController turns one on.
		GameObject cameras = Obj("Cameras", root);
		if (spec.cockpit) {
			NewCamera("CockpitCam", cameras, false).gameObject.AddComponent<CockpitCam>().transform.localPosition = new Vector3(0, 1, 1);
		}
		NewCamera("ClearviewCam", cameras, false).gameObject.AddComponent<ClearviewCam>().transform.localPosition = new Vector3(0, 2, 4);
		Camera orbit = NewCamera("OrbitCam", cameras, false);
		orbit.gameObject.AddComponent<OrbitCam>().transform.localPosition = new Vector3(0, 4, -15);
		orbit.gameObject.AddComponent<CameraForLens>();
		NewCamera("VelocityCam", cameras, false).gameObject.AddComponent<VelocityCam>().transform.localPosition = new Vector3(0, 3, -10);

		// Where the menu's camera shots hang: Center turns, its first child Pivot carries the camera.
		GameObject pivots = Obj("PivotCameras", root);
		GameObject center = Obj("Center", pivots);
		center.AddComponent<RotateGameObject>().enabled = false;
		Obj("Pivot", center);
		Obj("CameraTarget", pivots, new Vector3(0, 1, 0));
		return root;
	}
}
