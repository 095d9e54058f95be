using UnityEngine;

/// <summary>
/// The store's product ids and what the player owns. A product is owned when its purchase was
/// recorded (a PlayerPrefs flag under its id, set by UnibillController) or when a recorded bundle
/// covers it. An aircraft's product id is its prefab name, as the main bar buttons are named.
/// </summary>
public static class InAppManager {

	public static string IAP_REMOVE_ADS = "removeads";
	public static string IAP_UNLOCK_ALL_AIRCRAFT_LIVERIES_AND_MISSION = "unlockall";
	public static string IAP_ALL_PRODUCTS = "allproducts";
	public static string IAP_OFFER_B747 = "offerb747";
	public static string IAP_FULL_GAS = "fullgas";
	public static string IAP_INFINITY_GAS = "infinitygas";
	public static string IAP_PACK_COMERCIAL = "comercialpack";

	public static bool OwnProduct(string productId) {
		// The store does not sell the C172: every player has it.
		if (productId == AircraftInfo.C172 || PlayerPrefs.GetInt(productId) != 0) {
			return true;
		}

		if (Unibiller.AllPurchasableItems != null) {
			foreach (PurchasableItem item in Unibiller.AllPurchasableItems) {
				if (System.Array.IndexOf(item.coveredIds, productId) >= 0 && PlayerPrefs.GetInt(item.Id) != 0) {
					return true;
				}
			}
		}
		return false;
	}

	public static void StartPurchase(string productId) {
		Unibiller.initiatePurchase(productId);
	}

	public static string GetPrice(string productId) {
		PurchasableItem item = Unibiller.GetPurchasableItemById(productId);
		return item != null ? item.localizedPriceString : string.Empty;
	}
}
