using UnityEngine;

/// <summary>
/// Starts the store (kept across scenes), records completed purchases and refreshes the menu.
/// </summary>
public class UnibillController : MonoBehaviour {

	public static string CURRENCY_GAS = "gas";
	public static bool isBillerReady;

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
