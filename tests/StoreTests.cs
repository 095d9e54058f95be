/*
 * Exercises the menu store through the test host. Most tests start through OpenMenu with the
 * tutorial done and 10 gas, click bar buttons, offers and pop-ups, then check Unibiller and
 * AdController log lines, the owned and buy sprites and the gas balance. Tests note Host.Log.Count
 * before an action and pass it to Logged, so only later lines count.
 */
using UnityEngine;
using Xunit;

// The store on the billing stand-in, which answers every purchase unpaid.
public class StoreTests : GameTest {

	// A returning player's start, with 10 gas from earlier flights: Splash starts the store, Loading leads to the menu.
	static void OpenMenu() {
		// Marks the tutorial as played, so Loading leads to the menu instead of the tutorial.
		PlayerPrefs.SetInt("Tutorial", 1);
		Unibiller.CreditBalance(UnibillController.CURRENCY_GAS, 10);
		Host.LoadLevel("Splash");
		Assert.True(Scenes.RunUntil(Scenes.MenuReady, 30));
	}

	static decimal Gas { get { return Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS); } }

	/// <summary>
	/// Reads the bar button's owned sprite and asserts the buy sprite shows the opposite, so
	/// exactly one of the two is enabled.
	/// </summary>
	static bool Owned(string barButton) {
		Transform button = GameObject.Find("MainBarGrid/" + barButton).transform;
		bool owned = button.Find("SpriteOwned").GetComponent<UISprite>().enabled;
		Assert.NotEqual(owned, button.Find("SpriteBuy").GetComponent<UISprite>().enabled);
		return owned;
	}

	/// <summary>
	/// Host.Log is searched from index from onward for a whole matching line, so lines logged
	/// before the action under test never count.
	/// </summary>
	static bool Logged(int from, string line) { return Host.Log.IndexOf(line, from) >= 0; }

	static void SelectAircraft(string name) {
		Scenes.Click("MainBarGrid/" + name);
		Assert.True(Scenes.RunUntil(() => MainMenuController.GetCurrentAircraftName() == name, 5));
	}

	[Fact]
	public void EveryBuyButtonStartsAPurchaseThatStaysUnpaid() {
		OpenMenu();
		int from = Host.Log.Count;
		Scenes.Click("MainBarGrid/comercialpack");
		Scenes.Click("ButtonMoreGas");
		// Opens the pack pop-up as a click on a locked mission of the Cargo group would.
		GameObject.Find("PopUpBuyPack").SendMessage("onLockedLevelClicked", new MissionPlane { group = "Cargo" });
		Scenes.Click("PackCargo/cargopack");
		OfferController.ShowOffer(OfferController.OfferType.b747);
		Scenes.Click("ButtonOfferBuy");
		SelectAircraft("B747");
		Assert.Equal("$1.99", GameObject.Find("ButtonBuyNow/LabelPrice").GetComponent<UILabel>().text);
		Scenes.Click("ButtonBuyNow");
		Run(1);

		// One id per click above, in order: bar pack, more gas, Cargo pack, B747 offer and BUY NOW
		// on the B747.
		foreach (string id in new[] { "comercialpack", "infinitygas", "cargopack", "offerb747", "B747" }) {
			Assert.True(Logged(from, "Unibiller: purchase of '" + id + "' not completed: the store answers unpaid"), id);
			Assert.False(InAppManager.OwnProduct(id), id);
		}
		Assert.False(Owned("comercialpack") || Owned("B747"));
		Assert.True(Shown("ButtonBuyNow") && !Shown("ButtonFlyNow"));
		Assert.Equal(10m, Gas);
	}

	[Fact]
	public void RecordedPurchasesShowAsOwned() {
		OpenMenu();
		Record("B747");
		Assert.True(Owned("B747"));
		Assert.False(Owned("comercialpack"));
		SelectAircraft("B747");
		Assert.True(Shown("ButtonFlyNow") && !Shown("ButtonBuyNow"));

		Record("unlockall");
		SelectAircraft(AircraftInfo.C172);
		Assert.False(GameObject.Find("MissionsGrid/C172_4/Locker").GetComponent<UISprite>().enabled);

		Record("fullgas");
		// fullgas raises the balance from 10 to 20, and the fuel sprite follows as Fuel_20.
		Assert.Equal(20m, Gas);
		Assert.Equal("Fuel_20", GameObject.Find("FuelIndicator").GetComponent<UISprite>().spriteName);
		Record("infinitygas");
		Scenes.Click("ButtonFlyNow");
		// From 20, the balance reads 30 after infinitygas and FLY NOW, and FLY NOW still leads to
		// Loading.
		Assert.Equal(30m, Gas);
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void RestoreRestoresNothingAndRefreshesTheBar() {
		OpenMenu();
		// The pref is set behind the bar's back: the button keeps its buy sprite until restore
		// refreshes the bar.
		PlayerPrefs.SetInt("B747", 1);
		Assert.False(Owned("B747"));
		int from = Host.Log.Count;
		Scenes.Click("MainBarGrid/RestorePurchases");
		Assert.True(Logged(from, "Unibiller: no purchase to restore"));
		Assert.True(Owned("B747"));
		Assert.False(Owned("comercialpack") || Owned("unlockall") || Owned("removeads"));
	}

	[Fact]
	public void FlyNowTakesOneGasAndAFinishedMissionGivesTwoUpToEightElseOne() {
		OpenMenu();
		Assert.Equal(10m, Gas);
		Assert.Equal("Fuel_10", GameObject.Find("FuelIndicator").GetComponent<UISprite>().spriteName);
		// balance before FLY NOW, after it, after the mission
		foreach (int[] c in new[] { new[] { 10, 9, 10 }, new[] { 9, 8, 10 }, new[] { 4, 3, 5 } }) {
			// Debits down to the row's starting balance; the first row debits 0. The rows trace
			// the rule: 10 to 9 then +1 to 10, 9 to 8 then +2 to 10, 4 to 3 then +2 to 5.
			Unibiller.DebitBalance(UnibillController.CURRENCY_GAS, Gas - c[0]);
			Scenes.Click("ButtonFlyNow");
			Assert.Equal(c[1], (int)Gas);
			Assert.True(Scenes.RunUntil(() => Plane != null, 30));
			// An accelerometer control keeps the flight frozen until calibrated, so the button is
			// clicked when it shows.
			if (Shown("ButtonCalibrate")) Scenes.Click("ButtonCalibrate");
			// Lifting the aircraft 1000 units up is expected to finish the mission and bring back
			// the menu within 60 seconds.
			Plane.transform.position += new Vector3(0, 1000, 0);
			Assert.True(Scenes.RunUntil(() => Application.loadedLevelName == "MainMenu" && Scenes.MenuReady(), 60));
			Assert.Equal(c[2], (int)Gas);
			// The sprite name pads the balance to two digits, as Fuel_05 for 5.
			Assert.Equal("Fuel_" + c[2].ToString("00"), GameObject.Find("FuelIndicator").GetComponent<UISprite>().spriteName);
		}
	}

	[Fact]
	public void EachOfferShowsOnlyItsBannerAndBuysItsProduct() {
		OpenMenu();
		string[] banners = { "BannerB747", "BannerRemoveAds", "BannerAllAircraft", "BannerAllProducts", "BannerRefuel" };
		string[] products = { "offerb747", "removeads", "unlockall", "allproducts", "fullgas" };
		for (int i = 0; i < banners.Length; i++) {
			// The offer type is cast from i, so banners and products must stay in the enum's
			// order.
			OfferController.ShowOffer((OfferController.OfferType)i);
			foreach (string banner in banners) Assert.Equal(banner == banners[i], Shown(banner));
			int from = Host.Log.Count;
			Scenes.Click("ButtonOfferBuy");
			Assert.True(Logged(from, "Unibiller: purchase of '" + products[i] + "' not completed: the store answers unpaid"));
			Assert.False(Shown("OfferPanel"));
		}
		OfferController.ShowOffer(OfferController.OfferType.remove_ads);
		Scenes.Click("ButtonOfferClose");
		Assert.False(Shown("OfferPanel"));

		// FLY NOW offers the unlock-all bundle for a locked mission, a refuel on an empty tank.
		Scenes.Click("MissionsGrid/C172_3");
		// C172_3 is expected locked, so FLY NOW shows the unlock-all banner instead of flying.
		Scenes.Click("ButtonFlyNow");
		Assert.True(Shown("BannerAllAircraft"));
		Scenes.Click("ButtonOfferClose");
		Scenes.Click("MissionsGrid/C172_0");
		// Debiting the whole balance leaves 0 gas; FLY NOW then shows the refuel banner and the
		// menu stays loaded.
		Unibiller.DebitBalance(UnibillController.CURRENCY_GAS, Gas);
		Scenes.Click("ButtonFlyNow");
		Assert.True(Shown("BannerRefuel"));
		Run(1);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void PackPopUpShowsThePackOfTheGroupWithItsPriceOnTheAircraftCamera() {
		OpenMenu();
		GameObject popUp = GameObject.Find("PopUpBuyPack");
		PopUpBuyPackController controller = popUp.GetComponent<PopUpBuyPackController>();
		Camera aircraftCamera = GameObject.Find("Aircraft Camera").GetComponent<Camera>();
		// group, picture shown, pack name, price ("Buy Pack" while the biller is not ready)
		string[][] cases = { new[] { "Small", "PackSmall", "Small", "$0.99" }, new[] { "Jet", "PackJet", "Army", "$1.49" }, new[] { "Comercial", "PackComercial", "Comercial", "Buy Pack" } };
		foreach (string[] c in cases) {
			// A biller that is not ready shows the Buy Pack label in place of a price, as the
			// Comercial case checks.
			UnibillController.isBillerReady = c[3] != "Buy Pack";
			popUp.SendMessage("onLockedLevelClicked", new MissionPlane { group = c[0] });
			// Only the group's own picture shows; the Jet group is named Army in the label.
			foreach (string picture in new[] { "PackSmall", "PackComercial", "PackCargo", "PackJet" }) Assert.Equal(picture == c[1], Shown(picture));
			Assert.Equal("Full " + c[2] + " Aircraft pack", controller.labelPackName.text);
			Assert.Equal(c[3], controller.labelPackPrice.text);
			Assert.False(aircraftCamera.enabled);
			// The pop-up camera sits at the aircraft camera's origin as its child while the
			// aircraft camera is off.
			Assert.Same(aircraftCamera.transform, controller.popupCamera.transform.parent);
			Assert.Equal(Vector3.zero, controller.popupCamera.transform.localPosition);
		}
		// Set back since it is static and would carry into later tests.
		UnibillController.isBillerReady = true;
		Scenes.Click("ButtonClosePopUp");
		Assert.True(aircraftCamera.enabled);
		Assert.False(Shown("PopUpCamera"));
	}

	[Fact]
	public void AdsShowInMenuAndFlightHideOnLoadingAndPauseAndStopOnceRemoveAdsIsOwned() {
		OpenMenu();
		int from = Host.Log.Count;
		// 5.5 seconds in the menu are enough for both a banner and an interstitial to be logged.
		Run(5.5f);
		Assert.True(Logged(from, "AdController: banner shown") && Logged(from, "AdController: interstitial shown"));
		Assert.True(Shown("MainBarGrid/removeads"));

		from = Host.Log.Count;
		Scenes.Click("ButtonFlyNow");
		Assert.True(Scenes.RunUntil(() => Plane != null, 30));
		Assert.Equal("AdController: banner hidden", Host.Log[from]);
		if (Shown("ButtonCalibrate")) Scenes.Click("ButtonCalibrate");
		from = Host.Log.Count;
		Run(5.5f);
		Assert.True(Logged(from, "AdController: interstitial shown"));
		Scenes.Click("ButtonPause");
		Assert.True(Logged(from, "AdController: banner hidden"));
		from = Host.Log.Count;
		Scenes.Click("ButtonResume");
		Assert.True(Logged(from, "AdController: banner shown"));

		// From here, with removeads recorded, pause, resume, exit and 5.5 s of menu log no banner
		// shown or interstitial line.
		Record("removeads");
		from = Host.Log.Count;
		Scenes.Click("ButtonPause");
		Scenes.Click("ButtonResume");
		Scenes.Click("ButtonPause");
		Scenes.Click("ButtonExit");
		Assert.True(Scenes.RunUntil(() => Application.loadedLevelName == "MainMenu" && Scenes.MenuReady(), 30));
		Run(5.5f);
		Assert.DoesNotContain(Host.Log.GetRange(from, Host.Log.Count - from), l => l.StartsWith("AdController: banner shown") || l.StartsWith("AdController: interstitial"));
		Assert.False(Shown("MainBarGrid/removeads"));
	}

	[Fact]
	public void OwnershipRules() {
		LoadSplash();
		// A new player owns only the aircraft the store does not sell.
		Assert.True(InAppManager.OwnProduct(AircraftInfo.C172));
		foreach (PurchasableItem item in Unibiller.AllPurchasableItems) Assert.False(InAppManager.OwnProduct(item.Id), item.Id);

		// An unpaid purchase records nothing.
		InAppManager.StartPurchase("B747");
		Assert.False(InAppManager.OwnProduct("B747"));

		// A bundle owns what it covers, and no more.
		Record("allproducts");
		foreach (string id in new[] { "allproducts", "B747", "unlockall", "removeads" }) Assert.True(InAppManager.OwnProduct(id), id);
		foreach (string id in new[] { "comercialpack", "infinitygas", "fullgas", "offerb747" }) Assert.False(InAppManager.OwnProduct(id), id);
	}
}
