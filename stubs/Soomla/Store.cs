// Stand-in for the Soomla store (in-app billing), not Soomla: goods and balances are kept in
// memory. The market is never paid here: buying a known item is always cancelled. Nothing in this
// stand-in grants an item.
using System;
using System.Collections.Generic;

namespace Soomla.Store {
	public interface IStoreAssets {
		int GetVersion ();
		VirtualCurrency[] GetCurrencies ();
		VirtualGood[] GetGoods ();
		VirtualCurrencyPack[] GetCurrencyPacks ();
		VirtualCategory[] GetCategories ();
	}

	public class PurchasableVirtualItem {
		public string ItemId;
	}

	public class VirtualGood : PurchasableVirtualItem { }

	public class LifetimeVG : VirtualGood {
		/// <summary>
		/// Only the item id is kept. Soomla's LifetimeVG also keeps the name, description and
		/// purchase type, which are dropped here.
		/// </summary>
		public LifetimeVG (string name, string description, string itemId, PurchaseWithMarket purchaseType) {
			ItemId = itemId;
		}
	}

	public class PurchaseWithMarket {
		public PurchaseWithMarket (string productId, double price) { }
	}

	public class VirtualCurrency { }
	public class VirtualCurrencyPack { }
	public class VirtualCategory { }

	public static class StoreEvents {
		public static Action OnSoomlaStoreInitialized;
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
	}

	public static class SoomlaStore {
		internal static readonly Dictionary<string, PurchasableVirtualItem> goods = new Dictionary<string, PurchasableVirtualItem>();

		public static bool Initialized { get; private set; }

		public static void Initialize (IStoreAssets assets) {
			foreach (VirtualGood g in assets.GetGoods()) goods[g.ItemId] = g;
			Initialized = true;
			if (StoreEvents.OnSoomlaStoreInitialized != null) StoreEvents.OnSoomlaStoreInitialized();
		}

		/// <summary>
		/// Empty here; in Soomla it starts the billing service in the background.
		/// </summary>
		public static void StartIabServiceInBg () { }

		public static void StopIabServiceInBg () { }

		// A fresh launch of the host.
		internal static void Reset () {
			goods.Clear();
			StoreInventory.balances.Clear();
			Initialized = false;
		}
	}

	public static class StoreInventory {
		internal static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

		public static int GetItemBalance (string itemId) {
			int balance;
			balances.TryGetValue(itemId, out balance);
			return balance;
		}

		public static void GiveItem (string itemId, int amount) {
			balances[itemId] = GetItemBalance(itemId) + amount;
		}

		public static void BuyItem (string itemId) {
			PurchasableVirtualItem item;
			if (!SoomlaStore.goods.TryGetValue(itemId, out item)) throw new ArgumentException("no item " + itemId);
			if (StoreEvents.OnMarketPurchaseCancelled != null) StoreEvents.OnMarketPurchaseCancelled(item);
		}
	}
}
