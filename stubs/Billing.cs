// Stand-in for the OnePF (OpenIAB) in-app billing SDK and the store behind it. Billing is
// supported; an inventory query answers the queried products from this small catalogue with
// nothing owned; a purchase answers unpaid a second later (purchaseFailedEvent); a restore
// succeeds a second later with nothing restored.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace OnePF {

	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }
	public enum OptionsVerifyMode { VERIFY_EVERYTHING }

	public class Options {
		public bool checkInventory;
		public SearchStrategy storeSearchStrategy;
		public string[] availableStoreNames;
		public string[] prefferedStoreNames;
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
		public OptionsVerifyMode verifyMode;
	}

	public static class OpenIAB_Android {
		public const string STORE_GOOGLE = "com.google.play";
	}

	public class SkuDetails {
		public string Sku { get; internal set; }
		public string Price { get; internal set; }
	}

	public class Purchase {
		public string Sku { get; set; }
	}

	public class Inventory {
		internal readonly List<SkuDetails> details = new List<SkuDetails>();
		internal readonly List<Purchase> purchases = new List<Purchase>();
		public bool HasPurchase(string sku) => purchases.Any(p => p.Sku == sku);
		public List<SkuDetails> GetAllAvailableSkus() => details;
	}

	public static class OpenIABEventManager {
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action restoreSucceededEvent;
		public static event Action<string> transactionRestoredEvent;
		public static event Action<string> restoreFailedEvent;

		internal static void BillingSupported() => billingSupportedEvent?.Invoke();
		internal static void InventoryAnswered(Inventory inventory) => queryInventorySucceededEvent?.Invoke(inventory);
		internal static void PurchaseFailed(int code, string message) => purchaseFailedEvent?.Invoke(code, message);
		internal static void RestoreSucceeded() => restoreSucceededEvent?.Invoke();

		internal static void Reset() {
			billingSupportedEvent = null;
			billingNotSupportedEvent = null;
			queryInventorySucceededEvent = null;
			purchaseSucceededEvent = null;
			purchaseFailedEvent = null;
			restoreSucceededEvent = null;
			transactionRestoredEvent = null;
			restoreFailedEvent = null;
		}
	}

	public static class OpenIAB {
		static readonly Dictionary<string, string> catalogue = new Dictionary<string, string> {
			{ "bronze_money_pack", "$0.99" }, { "silver_money_pack", "$1.99" }, { "gold_money_pack", "$4.99" }, { "remove_ads", "$1.49" }
		};
		static readonly Dictionary<string, string> storeSkus = new Dictionary<string, string>();

		public static void mapSku(string sku, string storeName, string storeSku) => storeSkus[sku] = storeSku;

		public static void init(Options options) => OpenIABEventManager.BillingSupported();

		public static void queryInventory(string[] skus) {
			Inventory inventory = new Inventory();
			foreach (string sku in skus)
				if (catalogue.TryGetValue(storeSkus.TryGetValue(sku, out string storeSku) ? storeSku : sku, out string price))
					inventory.details.Add(new SkuDetails { Sku = sku, Price = price });
			OpenIABEventManager.InventoryAnswered(inventory);
		}

		public static void purchaseProduct(string sku, string developerPayload) {
			Engine.Log("[store] purchase of " + sku + " asked");
			Engine.Later(1f, () => {
				Engine.Log("[store] " + sku + " not paid");
				OpenIABEventManager.PurchaseFailed(6, "not paid");
			});
		}

		public static void consumeProduct(Purchase purchase) => Engine.Log("[store] " + purchase.Sku + " consumed");

		public static void restoreTransactions() => Engine.Later(1f, () => {
			Engine.Log("[store] restore: nothing to restore");
			OpenIABEventManager.RestoreSucceeded();
		});
	}
}
