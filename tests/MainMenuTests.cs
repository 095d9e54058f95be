/*
 * Drives the main menu scene through the shared host and checks what it shows and saves. Each test
 * opens the menu, loading Splash first when no store object exists. It then clicks grid items by
 * sending OnClick and steps frames until labels, textures or the fade settle. PlayerPrefs and the
 * store's records are the state the tests set up and read back. Purchases are recorded through
 * Record before the menu is reopened, so the bars are rebuilt from them. Most tests end with
 * NoErrors, passing the one known message name so that any other error fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest {

	// The store starts in Splash; then the menu opens as the game loads it.
	void OpenMenu(bool wait = true) {
		// Splash is loaded only when the store's controller is absent, since it outlives scene
		// loads. Reopening the menu after a purchase therefore keeps the same store and everything
		// it has recorded, and a menu already loaded skips Splash as well.
		if (Application.loadedLevelName != "MainMenu" && GameObject.Find("UnibillController") == null) {
			LoadSplash();
		}
		Host.LoadLevel("MainMenu");
		if (wait) {
			// The menu counts as ready when the aircraft name label is filled and the fader is
			// fully clear. RunUntil gives false if that has not happened within 10 seconds, which
			// fails the assert.
			Assert.True(Scenes.RunUntil(() => Label("LabelAircraftName") != "" && Fader().alpha == 0f, 10));
		}
	}

	static ScreenFader Fader() { return GameObject.Find("ScreenFade").GetComponent<ScreenFader>(); }
	static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
	static Transform Item(string grid, string name) { return GameObject.Find(grid).transform.Find(name); }
	/// <summary>
	/// Tests whether the part's sprite renders, not whether its object is active; the livery checks
	/// read the overlay's activeSelf instead.
	/// </summary>
	static bool Shown(Transform item, string part) { return item.Find(part).GetComponent<UISprite>().enabled; }
	static void Click(Transform item) { item.gameObject.SendMessage("OnClick"); }
	static List<string> Names(string grid) {
		List<string> names = new List<string>();
		// Only active children count, so an item the menu deactivates drops out of the list; the
		// order is the transform's child order.
		foreach (Transform child in GameObject.Find(grid).transform) if (child.gameObject.activeSelf) names.Add(child.name);
		return names;
	}
	static Texture BodyTexture(string aircraft) {
		// Matches the terminal entry by prefab name and skips null slots; an aircraft not in the
		// terminal leaves terminal null, and the next line throws.
		TerminalAircraft terminal = Array.Find(MainMenuController.GetListOfTerminalAircraft(), t => t != null && t.prefabName == aircraft);
		// Reads sharedMaterial rather than material, so the check itself never creates a
		// per-renderer material copy.
		return terminal.aircraft.transform.Find("Model/Body").GetComponent<MeshRenderer>().sharedMaterial.mainTexture;
	}
	// SendMessage to the menu's camera player has no receiver in the first commit; any other error fails.
	const string NoReceiver = "OnChangeCamera";

	[Fact]
	public void BarHoldsAircraftThenTheListedItemsAndCentresOnTheSavedAircraftOneSecondLater() {
		PlayerPrefs.SetString(MainMenuController.LAST_SELECTED_AIRCRAFT, AircraftInfo.B747);
		// Not waiting, then stepping a single frame, shows the bar as built on its first frame,
		// before the delayed centring.
		OpenMenu(false);
		Host.Step();
		Assert.Equal(new[] { "C172", "B747", "comercialpack", "unlockall", "removeads", "RestorePurchases" }, Names("MainBarGrid"));
		Transform c172 = Item("MainBarGrid", "C172"), b747 = Item("MainBarGrid", "B747");
		Assert.Equal("icon_unlockall", Item("MainBarGrid", "unlockall").GetComponent<UISprite>().spriteName);
		Assert.True(Shown(c172, "SpriteOwned") && !Shown(c172, "SpriteBuy"));
		Assert.True(Shown(b747, "SpriteBuy") && !Shown(b747, "SpriteOwned"));
		// Items sit 200 apart along x from 0: C172 at 0, B747 at 200, and RestorePurchases, the
		// sixth item, at 5 × 200 = 1000.
		Assert.Equal(new[] { 0f, 200f, 1000f }, new[] { c172, b747, Item("MainBarGrid", "RestorePurchases") }.Select(t => t.localPosition.x));
		// The restore button shows neither mark.
		Assert.False(Shown(Item("MainBarGrid", "RestorePurchases"), "SpriteBuy") || Shown(Item("MainBarGrid", "RestorePurchases"), "SpriteOwned"));
		// The main camera starts disabled and is on again once the saved aircraft has been
		// centred.
		Assert.False(GameObject.Find("Main Camera").GetComponent<Camera>().enabled);

		Run(1.1f);
		// After just over a second the bar has moved left by B747's x of 200, which brings that
		// item to the centre.
		Assert.Equal(-200f, GameObject.Find("MainBar").transform.localPosition.x);
		Assert.True(Shown(b747, MainMenuController.SELECTED_OVERLAY));
		// The centring click did not start a second aircraft change (a later change fades at depth 9).
		Assert.Equal(100, Fader().depth);
		Assert.True(GameObject.Find("Main Camera").GetComponent<Camera>().enabled && GameObject.Find("UI Root Camera").GetComponent<Camera>().enabled);
		Assert.True(Scenes.RunUntil(() => Label("LabelAircraftName") == "Boeing 747", 5));
		NoErrors(NoReceiver);

		// Without ads the remove-ads button is left out.
		Record(InAppManager.IAP_REMOVE_ADS);
		// Reopening rebuilds the bar from the recorded purchase, and Splash is skipped because the
		// store object is still there.
		OpenMenu();
		Assert.Equal(new[] { "C172", "B747", "comercialpack", "unlockall", "RestorePurchases" }, Names("MainBarGrid"));
	}

	[Fact]
	public void WithNoSavedAircraftTheMenuOpensOnC172() {
		OpenMenu();
		// With nothing saved the menu falls back to C172 and also writes that choice to
		// PlayerPrefs.
		Assert.Equal("Cessna 172", Label("LabelAircraftName"));
		Assert.Equal(AircraftInfo.C172, PlayerPrefs.GetString(MainMenuController.LAST_SELECTED_AIRCRAFT));
		Assert.True(Shown(Item("MainBarGrid", "C172"), MainMenuController.SELECTED_OVERLAY));
	}

	[Fact]
	public void ChoosingAnAircraftFadesThenSpawnsItWithItsMissionsLiveriesNameAndPrice() {
		OpenMenu();
		Click(Item("MainBarGrid", "B747"));
		// The selection overlay moves at once on click, but the aircraft changes only after the
		// fade.
		Assert.True(Shown(Item("MainBarGrid", "B747"), MainMenuController.SELECTED_OVERLAY));
		Assert.False(Shown(Item("MainBarGrid", "C172"), MainMenuController.SELECTED_OVERLAY));
		Host.Step(5);
		// Five frames after the click the fader is partly opaque and the label still names the old
		// aircraft.
		Assert.True(Fader().alpha > 0f);
		Assert.Equal("Cessna 172", Label("LabelAircraftName"));

		Assert.True(Scenes.RunUntil(() => Label("LabelAircraftName") == "Boeing 747", 2));
		Assert.Equal(AircraftInfo.B747, PlayerPrefs.GetString(MainMenuController.LAST_SELECTED_AIRCRAFT));
		// The missions and liveries grids are rebuilt with items named prefab, underscore, index.
		Assert.Equal(new[] { "B747_0", "B747_1" }, Names("MissionsGrid"));
		Assert.Equal("Fly the 747 from Paris-CDG to Paris-Orly", Item("MissionsGrid", "B747_0").Find("LabelFlight").GetComponent<UILabel>().text);
		Assert.Equal(new[] { "B747_0", "B747_1" }, Names("LiveryBarGrid"));
		GameObject aircraft = MainMenuController.GetCurrentAircraft();
		Assert.Equal(GameObject.Find("SpawnPoint_B747").transform.position, aircraft.transform.position);
		// The terminal copy has no Aircraft component, a kinematic body and its lights off.
		Assert.Null(aircraft.GetComponent<Aircraft>());
		Assert.True(aircraft.rigidbody.isKinematic);
		Assert.False(aircraft.transform.Find("Model/Lights").gameObject.activeSelf);
		// C172 is in another group, so it leaves the terminal.
		Assert.False(Array.Find(MainMenuController.GetListOfTerminalAircraft(), t => t.prefabName == "C172").aircraft.activeSelf);
		// B747 is not owned at this point, so Buy Now takes the place of Fly Now and the price
		// label shows its price.
		Assert.NotNull(GameObject.Find("ButtonBuyNow"));
		Assert.Null(GameObject.Find("ButtonFlyNow"));
		Assert.Equal("$1.99", Label("LabelPrice"));
		// The camera player logs each shot it starts, and the switch begins B747's Orbit.
		Assert.Contains("Sequence: B747 - Camera Point: Orbit", Host.Log);
		NoErrors(NoReceiver);
	}

	[Fact]
	public void ChoosingALiveryFadesThenChangesTheTextureAndSavesItUnderBothKeys() {
		OpenMenu();
		Click(Item("LiveryBarGrid", "C172_1"));
		// Clicking a livery moves its overlay at once, yet the body keeps texture 0 until the fade
		// completes.
		Assert.True(Item("LiveryBarGrid", "C172_1").Find(MainMenuController.SELECTED_OVERLAY).gameObject.activeSelf);
		Assert.False(Item("LiveryBarGrid", "C172_0").Find(MainMenuController.SELECTED_OVERLAY).gameObject.activeSelf);
		Assert.Equal("C172_Texture_0", BodyTexture("C172").name);

		Assert.True(Scenes.RunUntil(() => BodyTexture("C172").name == "C172_Texture_1", 2));
		// The livery is saved twice: as a string index under LAST_SELECTED_LIVERY plus the prefab,
		// and as an int under SAVED_TEXTURE plus the prefab, which reads 2 for the livery at index
		// 1.
		Assert.Equal("1", PlayerPrefs.GetString(MainMenuController.LAST_SELECTED_LIVERY + "C172"));
		Assert.Equal(2, PlayerPrefs.GetInt("SAVED_TEXTUREC172"));

		// Clearing the live texture and then restoring shows that RestoreSavedAircraftsTexture
		// puts the saved livery back.
		MainMenuController.GetCurrentAircraft().transform.Find("Model/Body").GetComponent<MeshRenderer>().sharedMaterial.mainTexture = null;
		CustomAircraftController.RestoreSavedAircraftsTexture();
		Assert.Equal("C172_Texture_1", BodyTexture("C172").name);
		NoErrors(NoReceiver);
	}

	[Fact]
	public void ALiveryButtonNamedPrefabIndexReachesOnlyItsOwnAircraft() {
		OpenMenu();
		Click(Item("MainBarGrid", "B747"));
		Assert.True(Scenes.RunUntil(() => Label("LabelAircraftName") == "Boeing 747", 2));
		Click(Item("LiveryBarGrid", "B747_1"));
		Assert.True(Scenes.RunUntil(() => BodyTexture("B747").name == "B747_Texture_1", 2));
		// B747's livery change leaves C172's texture and its saved index as they were, so a button
		// named prefab_index reaches only its own aircraft.
		Assert.Equal("C172_Texture_0", BodyTexture("C172").name);
		Assert.Equal("1", PlayerPrefs.GetString(MainMenuController.LAST_SELECTED_LIVERY + "B747"));
		Assert.Equal("0", PlayerPrefs.GetString(MainMenuController.LAST_SELECTED_LIVERY + "C172"));

		// Back on C172 and again on B747: each shows its own saved livery.
		Click(Item("MainBarGrid", "C172"));
		Assert.True(Scenes.RunUntil(() => Label("LabelAircraftName") == "Cessna 172", 2));
		Click(Item("MainBarGrid", "B747"));
		Assert.True(Scenes.RunUntil(() => Label("LabelAircraftName") == "Boeing 747", 2));
		// Reselecting B747 marks livery 1 again, read back from B747's own saved key.
		Assert.True(Item("LiveryBarGrid", "B747_1").Find(MainMenuController.SELECTED_OVERLAY).gameObject.activeSelf);
		NoErrors(NoReceiver);
	}

	[Fact]
	public void LiveriesAreReadFromTheTextFileAndATrailingPartialRecordIsDropped() {
		// The resources are copied under the test's persistent folder, so the texture list can be
		// rewritten without touching src; SetFolders then points the host at the copy.
		string resources = Path.Combine(persistent, "Resources");
		foreach (string file in Directory.GetFiles("src/Resources", "*", SearchOption.AllDirectories)) {
			string copy = Path.Combine(resources, Path.GetRelativePath("src/Resources", file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		// Fields are trimmed and taken in groups of icon, texture and label. The seventh field
		// starts a third group that has no texture or label, so only two liveries appear.
		File.WriteAllText(Path.Combine(resources, "AircraftTextures/C172/C172-Textures.txt"),
			" C172_Icon_0.png ; C172_Texture_0.png ; White ;C172_Icon_1.png;C172_Texture_1.png;Red;C172_Icon_2.png\n");
		Host.SetFolders(resources, "src/StreamingAssets", persistent);
		OpenMenu();

		Assert.Equal(new[] { "C172_0", "C172_1" }, Names("LiveryBarGrid"));
		Transform second = Item("LiveryBarGrid", "C172_1");
		// The icon's sprite name is the Icons folder path plus the file name without its
		// extension, while the button's own texture is the loaded icon.
		Assert.Equal("AircraftTextures/C172/Icons/C172_Icon_1", second.Find(MainMenuController.SPRITE_ICON).GetComponent<UISprite>().spriteName);
		Assert.Equal("C172_Icon_1", second.GetComponent<UITexture>().mainTexture.name);
		// The labels list keeps only the third field of each complete record.
		Assert.Equal(new[] { "White", "Red" }, CustomAircraftController.GetCustomAircraft("C172").listOfLabels);
		Click(second);
		Assert.True(Scenes.RunUntil(() => BodyTexture("C172").name == "C172_Texture_1", 2));
		NoErrors(NoReceiver);
	}

	[Fact]
	public void ChoosingAMissionSavesItsIndexAndAnotherAircraftListsOnlyItsOwnMissions() {
		OpenMenu();
		// Mission 0 carries the selection mark by default.
		Assert.True(Shown(Item("MissionsGrid", "C172_0"), MainMenuController.MISSION_SELECTION_MARK));
		Click(Item("MissionsGrid", "C172_3"));
		// A mission click saves its index at once, with no fade.
		Assert.Equal(3, PlayerPrefs.GetInt(MainMenuController.MISSION_INDEX));
		Assert.True(Shown(Item("MissionsGrid", "C172_3"), MainMenuController.MISSION_SELECTION_MARK));
		Assert.False(Shown(Item("MissionsGrid", "C172_0"), MainMenuController.MISSION_SELECTION_MARK));

		// On an aircraft with fewer missions the list holds only its own, and the index past them falls back to its first.
		Record(InAppManager.IAP_UNLOCK_ALL_AIRCRAFT_LIVERIES_AND_MISSION);
		// Unlock-all makes B747 flyable, and one unit of gas lets Fly Now proceed. The saved index
		// 3 lies past B747's two missions.
		Unibiller.CreditBalance(UnibillController.CURRENCY_GAS, 1);
		Click(Item("MainBarGrid", "B747"));
		Assert.True(Scenes.RunUntil(() => Label("LabelAircraftName") == "Boeing 747", 2));
		Assert.Equal(new[] { "B747_0", "B747_1" }, Names("MissionsGrid"));
		Assert.True(Shown(Item("MissionsGrid", "B747_0"), MainMenuController.MISSION_SELECTION_MARK));
		Scenes.Click("ButtonFlyNow");
		Assert.True(Scenes.RunUntil(() => Plane != null, 30));
		// The flight loads B747's mission 0, which shows that the saved index 3 was replaced by 0.
		Assert.Equal(AircraftInfo.B747 + "_0", MissionCreator.mission.aircraft + "_" + PlayerPrefs.GetInt(MainMenuController.MISSION_INDEX));
		NoErrors(NoReceiver);
	}

	[Fact]
	public void MissionsPastTheFirstStayLockedUntilUnlockedOrTheBundleIsOwned() {
		// A mission counts as locked when its locker sprite renders.
		Func<string[]> locked = () => Names("MissionsGrid").Where(n => Shown(Item("MissionsGrid", n), MainMenuController.MISSION_ICON_LOCKER)).ToArray();
		OpenMenu();
		// With no progress saved only mission 0 is open, and the hour label is hidden on the
		// locked ones.
		Assert.Equal(new[] { "C172_1", "C172_2", "C172_3", "C172_4" }, locked());
		Assert.False(Item("MissionsGrid", "C172_1").Find(MainMenuController.MISSION_LABEL_HOUR).GetComponent<UILabel>().enabled);

		// A finished mission sets "<aircraft>_<next index>"; only that aircraft's mission opens.
		PlayerPrefs.SetInt("C172_2", 1);
		PlayerPrefs.SetInt("B747_3", 1);
		// Reopening rereads the keys: C172_2 opens C172's mission 2, and B747_3 leaves C172's list
		// unchanged.
		OpenMenu();
		Assert.Equal(new[] { "C172_1", "C172_3", "C172_4" }, locked());

		Record(InAppManager.IAP_UNLOCK_ALL_AIRCRAFT_LIVERIES_AND_MISSION);
		OpenMenu();
		// The bundle purchase opens every mission.
		Assert.Empty(locked());
	}

	[Fact]
	public void FlyNowOffersUnlockOrFuelOrDebitsOneUnitAndLoadsTheFlight() {
		// Names the banner the offer panel shows, or gives null when no panel is open; First
		// throws if the panel shows neither banner.
		Func<string> offer = () => GameObject.Find("OfferPanel") == null ? null :
			new[] { "BannerAllAircraft", "BannerRefuel" }.First(b => GameObject.Find(b) != null);
		OpenMenu();
		PlayerPrefs.SetInt(MainMenuController.MISSION_INDEX, 2);
		Scenes.Click("ButtonFlyNow");
		// Mission 2 is locked, so Fly Now offers the unlock-all bundle.
		Assert.Equal("BannerAllAircraft", offer());
		Scenes.Click("ButtonOfferClose");

		PlayerPrefs.SetInt(MainMenuController.MISSION_INDEX, 0);
		Scenes.Click("ButtonFlyNow");
		// Mission 0 is open but no gas has been credited, so the refuel offer shows and the menu
		// stays loaded.
		Assert.Equal("BannerRefuel", offer());
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Unibiller.CreditBalance(UnibillController.CURRENCY_GAS, 2);
		Scenes.Click("ButtonFlyNow");
		// With 2 units, one is debited, leaving 1, and the Loading scene starts with CenaBoeing
		// saved as the level to load.
		Assert.Equal(1m, Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS));
		Assert.Equal("CenaBoeing", PlayerPrefs.GetString("TO_LOAD"));
		Assert.Equal("Loading", Application.loadedLevelName);

		PlayerPrefs.SetInt(InAppManager.IAP_INFINITY_GAS, 1);
		OpenMenu();
		Scenes.Click("ButtonFlyNow");
		// The infinite-gas flag set in prefs skips the debit, so the balance stays at 1.
		Assert.Equal(1m, Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS));
		Assert.Equal("Loading", Application.loadedLevelName);

		OpenMenu();
		Assert.False(Host.QuitRequested);
		Scenes.Click("ButtonQuit");
		// ButtonQuit asks the application to quit, which the host records instead of exiting.
		Assert.True(Host.QuitRequested);
		NoErrors(NoReceiver);
	}

	[Fact]
	public void FuelIndicatorShowsTheGasBalanceInTwoDigits() {
		LoadSplash();
		// Gas is credited after Splash starts the store but before the menu's first frame reads
		// it.
		Unibiller.CreditBalance(UnibillController.CURRENCY_GAS, 2);
		OpenMenu(false);
		Host.Step();
		Assert.Equal("Fuel_02", GameObject.Find("FuelIndicator").GetComponent<UISprite>().spriteName);
		Record(InAppManager.IAP_FULL_GAS);
		// The sprite name pads the balance to two digits: 2 gives Fuel_02, and the full-gas
		// purchase, which raises it to 12, gives Fuel_12.
		Assert.Equal("Fuel_12", GameObject.Find("FuelIndicator").GetComponent<UISprite>().spriteName);
	}
}
