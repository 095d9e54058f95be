// Stand-in for the Unibill billing plug-in: one product of the store's catalogue.
public class PurchasableItem {
	public string Id;
	public string name;
	public string localizedPriceString;
	// The product ids a bundle also unlocks, and the fuel it credits; both read from the catalogue.
	public string[] coveredIds;
	public decimal fuelAmount;
}
