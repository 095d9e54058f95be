using UnityEngine;

/// <summary>
/// Starts the store (kept across scenes), records completed purchases and refreshes the menu.
/// A new player starts with a full tank of gas.
/// </summary>
public class UnibillController : MonoBehaviour {

	public static string CURRENCY_GAS = "gas";
	public static bool isBillerReady;

	private static string STARTING_GAS_GIVEN = "STARTING_GAS_GIVEN";
	private static int FULL_TANK = 10;

	void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	void Start() {
		Unibiller.onBillerReady -= OnBillerReady;
		Unibiller.onBillerReady += OnBillerReady;
		Unibiller.onPurchaseFailed -= OnPurchaseFailed;
		Unibiller.onPurchaseFailed += OnPurchaseFailed;
		Unibiller.onTransactionsRestored -= OnTransactionsRestored;
		Unibiller.onTransactionsRestored += OnTransactionsRestored;
		Unibiller.Initialise();

		if (PlayerPrefs.GetInt(STARTING_GAS_GIVEN) == 0) {
			PlayerPrefs.SetInt(STARTING_GAS_GIVEN, 1);
			Unibiller.CreditBalance(CURRENCY_GAS, FULL_TANK);
			PlayerPrefs.Save();
		}
	}

	private static void OnBillerReady() {
		isBillerReady = true;
	}

	private static void OnPurchaseFailed(string productId) {
		Debug.Log("Purchase not completed: " + productId);
	}

	// Restored purchases would be recorded like completed ones; the menu shows what is owned now.
	private static void OnTransactionsRestored(bool success) {
		RefreshMenu();
	}

	/// <summary>
	/// What the store reports when a payment goes through. The billing stand-in never pays, so
	/// nothing in the game calls this; only a test's own call records a purchase.
	/// </summary>
	public static void OnPurchaseCompleted(PurchasableItem item) {
		PlayerPrefs.SetInt(item.Id, 1);
		if (item.fuelAmount > 0) {
			Unibiller.CreditBalance(CURRENCY_GAS, item.fuelAmount);
		}
		PlayerPrefs.Save();

		if (!AdController.ShouldShowAds()) {
			AdController.HideBanner();
		}
		RefreshMenu();
	}

	private static void RefreshMenu() {
		if (FindObjectOfType(typeof(MainMenuController)) != null) {
			MainMenuController.UpdateProductsStatus();
			MainMenuController.UpdateFuelIndicator();
		}
	}
}
