// Stand-in for the Unibill billing plug-in: a store that answers unpaid. It reads its catalogue from
// Resources/UnibillInventory.txt, keeps virtual currency balances in PlayerPrefs, never completes a
// purchase and restores nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Unibiller {

	private static string CATALOGUE = "UnibillInventory";
	private static string BALANCE_PREFIX = "UNIBILL_BALANCE_";

	public static PurchasableItem[] AllPurchasableItems;

	public static event Action onBillerReady;
	public static event Action<string> onPurchaseFailed;
	public static event Action<bool> onTransactionsRestored;

	// Reads the catalogue: one product a line, "id;name;localized price;covered ids (comma-separated);fuel".
	// Blank lines and lines starting with '#' are skipped.
	public static void Initialise() {
		TextAsset textFile = (TextAsset)Resources.Load(CATALOGUE, typeof(TextAsset));
		List<PurchasableItem> items = new List<PurchasableItem>();

		foreach (string line in textFile.text.Split('\n')) {
			string row = line.Trim();
			if (row.Length == 0 || row.StartsWith("#")) {
				continue;
			}

			string[] fields = row.Split(';');
			PurchasableItem item = new PurchasableItem();
			item.Id = fields[0].Trim();
			item.name = fields[1].Trim();
			item.localizedPriceString = fields[2].Trim();
			item.coveredIds = fields[3].Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < item.coveredIds.Length; i++) {
				item.coveredIds[i] = item.coveredIds[i].Trim();
			}
			item.fuelAmount = decimal.Parse(fields[4].Trim(), CultureInfo.InvariantCulture);
			items.Add(item);
		}

		AllPurchasableItems = items.ToArray();

		if (onBillerReady != null) {
			onBillerReady();
		}
	}

	public static PurchasableItem GetPurchasableItemById(string id) {
		if (AllPurchasableItems != null) {
			foreach (PurchasableItem item in AllPurchasableItems) {
				if (item.Id == id) {
					return item;
				}
			}
		}
		return null;
	}

	public static void initiatePurchase(string id) {
		Debug.Log("Unibiller: purchase of '" + id + "' not completed: the store answers unpaid");
		if (onPurchaseFailed != null) {
			onPurchaseFailed(id);
		}
	}

	public static void restoreTransactions() {
		Debug.Log("Unibiller: no purchase to restore");
		if (onTransactionsRestored != null) {
			onTransactionsRestored(true);
		}
	}

	public static decimal GetCurrencyBalance(string currencyId) {
		string value = PlayerPrefs.GetString(BALANCE_PREFIX + currencyId);
		return string.IsNullOrEmpty(value) ? 0m : decimal.Parse(value, CultureInfo.InvariantCulture);
	}

	public static void CreditBalance(string currencyId, decimal amount) {
		SetBalance(currencyId, GetCurrencyBalance(currencyId) + amount);
	}

	// Fails, leaving the balance as it is, when the balance is short.
	public static bool DebitBalance(string currencyId, decimal amount) {
		decimal balance = GetCurrencyBalance(currencyId);
		if (balance < amount) {
			return false;
		}
		SetBalance(currencyId, balance - amount);
		return true;
	}

	private static void SetBalance(string currencyId, decimal balance) {
		PlayerPrefs.SetString(BALANCE_PREFIX + currencyId, balance.ToString(CultureInfo.InvariantCulture));
	}
}
