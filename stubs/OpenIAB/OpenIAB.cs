// Stand-in for OpenIAB in-app billing: a store with a small catalogue that answers through
// OpenIABEventManager at once. No purchase is ever paid unless a test grants it with GrantPurchase.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_SKIP, VERIFY_ONLY_KNOWN }

	public enum SearchStrategy { INSTALLER, BEST_FIT, INSTALLER_THEN_BEST_FIT }

	public class Options
	{
		public int checkInventoryTimeoutMs;
		public int discoveryTimeoutMs;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public string[] prefferedStoreNames;
		public string[] availableStoreNames;
		public Dictionary<string, string> storeKeys;
		public SearchStrategy storeSearchStrategy;
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "GooglePlayStore";
		public const string STORE_AMAZON = "AmazonAppstore";
	}

	public class SkuDetails
	{
		public string Sku { get; private set; }
		public string Title { get; private set; }
		public string Price { get; private set; }

		public SkuDetails(string sku, string title, string price)
		{
			Sku = sku;
			Title = title;
			Price = price;
		}

		public override string ToString()
		{
			return Sku + " \"" + Title + "\" " + Price;
		}
	}

	public class Purchase
	{
		public string Sku { get; private set; }
		public string OrderId { get; private set; }

		public Purchase(string sku, string orderId)
		{
			Sku = sku;
			OrderId = orderId;
		}

		public override string ToString()
		{
			return "Purchase " + Sku + " (order " + OrderId + ")";
		}
	}

	public class Inventory
	{
		readonly Dictionary<string, SkuDetails> details = new Dictionary<string, SkuDetails>();
		readonly Dictionary<string, Purchase> purchases = new Dictionary<string, Purchase>();

		internal void Add(SkuDetails skuDetails)
		{
			details[skuDetails.Sku] = skuDetails;
		}

		internal void Add(Purchase purchase)
		{
			purchases[purchase.Sku] = purchase;
		}

		public SkuDetails GetSkuDetails(string sku)
		{
			SkuDetails found;
			details.TryGetValue(sku, out found);
			return found;
		}

		public bool HasPurchase(string sku)
		{
			return purchases.ContainsKey(sku);
		}

		public Purchase GetPurchase(string sku)
		{
			Purchase found;
			purchases.TryGetValue(sku, out found);
			return found;
		}

		public override string ToString()
		{
			return "Inventory: details [" + string.Join(", ", details.Values) + "], purchases [" + string.Join(", ", purchases.Values) + "]";
		}
	}

	public static class OpenIAB
	{
		// The stand-in store's catalogue: title and price, keyed by the product part of a store sku
		// (what follows its last underscore).
		static readonly Dictionary<string, string[]> catalogue = new Dictionary<string, string[]>
		{
			{ "noads", new string[] { "No Ads", "$1.99" } },
			{ "packofgems", new string[] { "Pack of Gems", "$0.99" } },
			{ "sackofgems", new string[] { "Sack of Gems", "$1.99" } },
			{ "barrelofgems", new string[] { "Barrel of Gems", "$2.99" } },
		};

		// Store name -> (game sku -> store sku).
		static readonly Dictionary<string, Dictionary<string, string>> skuMaps = new Dictionary<string, Dictionary<string, string>>();
		// Paid, unconsumed purchases by game sku.
		static readonly Dictionary<string, Purchase> owned = new Dictionary<string, Purchase>();
		static string store;
		static bool debugLogging;
		static int lastOrder;

		static bool Online
		{
			get { return Application.internetReachability != NetworkReachability.NotReachable; }
		}

		public static void mapSku(string sku, string storeName, string storeSku)
		{
			if (!skuMaps.ContainsKey(storeName))
			{
				skuMaps[storeName] = new Dictionary<string, string>();
			}
			skuMaps[storeName][sku] = storeSku;
		}

		public static void init(Options options)
		{
			if (!Online)
			{
				store = null;
				OpenIABEventManager.RaiseBillingNotSupported("No connection to a store");
				return;
			}
			store = options.prefferedStoreNames[0];
			Log("billing set up with " + store);
			OpenIABEventManager.RaiseBillingSupported();
		}

		public static void enableDebugLogging(bool enabled)
		{
			debugLogging = enabled;
		}

		public static void queryInventory(string[] skus)
		{
			string problem = Problem();
			if (problem != null)
			{
				OpenIABEventManager.RaiseQueryInventoryFailed(problem);
				return;
			}
			Inventory inventory = new Inventory();
			foreach (string sku in skus ?? new string[0])
			{
				string[] entry = CatalogueEntry(sku);
				if (entry != null)
				{
					inventory.Add(new SkuDetails(sku, entry[0], entry[1]));
				}
				Purchase purchase;
				if (owned.TryGetValue(sku, out purchase))
				{
					inventory.Add(purchase);
				}
			}
			Log(inventory.ToString());
			OpenIABEventManager.RaiseQueryInventorySucceeded(inventory);
		}

		public static void purchaseProduct(string sku)
		{
			string problem = Problem();
			Purchase purchase;
			if (problem != null)
			{
				OpenIABEventManager.RaisePurchaseFailed(3, problem);
			}
			else if (CatalogueEntry(sku) == null)
			{
				OpenIABEventManager.RaisePurchaseFailed(2, "Unknown product: " + sku);
			}
			else if (!owned.TryGetValue(sku, out purchase))
			{
				Log("purchase of " + sku + " not paid");
				OpenIABEventManager.RaisePurchaseFailed(1, "unpaid");
			}
			else
			{
				Log("purchase of " + sku + " paid");
				OpenIABEventManager.RaisePurchaseSucceeded(purchase);
			}
		}

		public static void consumeProduct(Purchase purchase)
		{
			string problem = Problem();
			if (problem != null)
			{
				OpenIABEventManager.RaiseConsumePurchaseFailed(problem);
			}
			else if (purchase == null || !owned.ContainsKey(purchase.Sku))
			{
				OpenIABEventManager.RaiseConsumePurchaseFailed("Not owned: " + (purchase == null ? "null" : purchase.Sku));
			}
			else
			{
				owned.Remove(purchase.Sku);
				Log("consumed " + purchase);
				OpenIABEventManager.RaiseConsumePurchaseSucceeded(purchase);
			}
		}

		public static void unbindService()
		{
			store = null;
			Log("service unbound");
		}

		// Test hook: marks the game sku as paid and owned until it is consumed.
		public static void GrantPurchase(string sku)
		{
			lastOrder++;
			owned[sku] = new Purchase(sku, "order-" + lastOrder);
		}

		// Test hook: forgets sku maps, owned purchases and set-up state.
		public static void Reset()
		{
			skuMaps.Clear();
			owned.Clear();
			store = null;
			debugLogging = false;
			lastOrder = 0;
		}

		// Why the store cannot answer now, or null if it can.
		static string Problem()
		{
			if (store == null)
			{
				return "Billing not set up";
			}
			if (!Online)
			{
				return "No connection to the store";
			}
			return null;
		}

		// Title and price for a game sku mapped to a store sku in the catalogue, else null.
		static string[] CatalogueEntry(string sku)
		{
			Dictionary<string, string> map;
			string storeSku;
			string[] entry;
			if (sku != null && skuMaps.TryGetValue(store, out map) && map.TryGetValue(sku, out storeSku) && catalogue.TryGetValue(storeSku.Substring(storeSku.LastIndexOf('_') + 1), out entry))
			{
				return entry;
			}
			return null;
		}

		static void Log(string message)
		{
			if (debugLogging)
			{
				Debug.Log("OpenIAB: " + message);
			}
		}
	}
}
