/*
 * Shows a purchase offer panel with one banner per offer type and starts the matching in-app
 * purchase when the buy button is pressed. ShowOffer is static and goes through the instance
 * stored in Awake, so a controller must have awoken first. The chosen product id stays stored
 * until the next ShowOffer.
 */
using UnityEngine;

public class OfferController : MonoBehaviour {

	public enum OfferType{
		b747,
		remove_ads,
		all_aircraft_and_liveries,
		all_products,
		refuel
	};

	public GameObject offerPanel = null;
	public GameObject[] listOfBanners;

	/// <summary>
	/// The most recently awakened controller; every static call uses it.
	/// </summary>
	static OfferController instance;
	string productId;

	void Awake()
	{
		instance = this;
	}
	
	public static void ShowOffer(OfferType offerType)
	{
		instance.offerPanel.SetActive(true);
		foreach(GameObject banner in instance.listOfBanners)
		{
			banner.SetActive(false);
		}

		// listOfBanners needs at least five entries, indexed in OfferType order.
		if(offerType == OfferType.b747)
		{
			instance.listOfBanners[0].SetActive(true);
			instance.productId = InAppManager.IAP_OFFER_B747;
		}
		else if(offerType == OfferType.remove_ads)
		{
			instance.listOfBanners[1].SetActive(true);
			instance.productId = InAppManager.IAP_REMOVE_ADS;
		}
		else if(offerType == OfferType.all_aircraft_and_liveries)
		{
			instance.listOfBanners[2].SetActive(true);
			instance.productId = InAppManager.IAP_UNLOCK_ALL_AIRCRAFT_LIVERIES_AND_MISSION;
		}
		else if(offerType == OfferType.all_products)
		{
			instance.listOfBanners[3].SetActive(true);
			instance.productId = InAppManager.IAP_ALL_PRODUCTS;
		}
		else if(offerType == OfferType.refuel)
		{
			instance.listOfBanners[4].SetActive(true);
			instance.productId = InAppManager.IAP_FULL_GAS;
		}
	}

	public void OnButtonBuyNowClicked()
	{
		InAppManager.StartPurchase(productId);
		OnCloseButtonClicked();
	}
	
	public void OnCloseButtonClicked()
	{
		offerPanel.SetActive(false);
	}
}
