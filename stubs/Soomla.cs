// Stand-in for the Soomla store plugin and the billing service behind it: it keeps the game's
// catalogue, and its market answers unpaid, so no purchase ever changes a balance.
using System;
using System.Linq;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion ();
		VirtualCurrency[] GetCurrencies ();
		VirtualGood[] GetGoods ();
		VirtualCurrencyPack[] GetCurrencyPacks ();
		VirtualCategory[] GetCategories ();
	}

	public class VirtualCurrency
	{
	}

	public class VirtualCurrencyPack
	{
	}

	public class VirtualCategory
	{
	}

	public class PurchaseWithMarket
	{
		public readonly string ProductId;

		/// <summary>
		/// The price is dropped; the real class keeps it with the product id.
		/// </summary>
		public PurchaseWithMarket (string productId, double price)
		{
			ProductId = productId;
		}
	}

	public class PurchasableVirtualItem
	{
		public readonly string ItemId;
		public readonly PurchaseWithMarket PurchaseType;

		/// <summary>
		/// Name and description are ignored here; the real item keeps them.
		/// </summary>
		public PurchasableVirtualItem (string name, string description, string itemId, PurchaseWithMarket purchaseType)
		{
			ItemId = itemId;
			PurchaseType = purchaseType;
		}
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood (string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base (name, description, itemId, purchaseType)
		{
		}
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG (string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base (name, description, itemId, purchaseType)
		{
		}
	}

	/// <summary>
	/// What the store reports. Only the store raises these, and this one never raises
	/// OnGoodBalanceChanged, as nothing is ever paid.
	/// </summary>
	public static class StoreEvents
	{
		public static Action OnRestoreTransactionsStarted;
		public static Action<bool> OnRestoreTransactionsFinished;
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static Action OnIabServiceStarted;
		public static Action OnIabServiceStopped;
	}

	public static class SoomlaStore
	{
		internal static IStoreAssets assets;

		public static void Initialize (IStoreAssets storeAssets)
		{
			assets = storeAssets;
		}

		public static void RestoreTransactions ()
		{
			StoreEvents.OnRestoreTransactionsStarted?.Invoke ();
			Console.WriteLine ("store: restoring purchases: the market has none");
			StoreEvents.OnRestoreTransactionsFinished?.Invoke (true);
		}
	}

	public static class StoreInventory
	{
		public static void BuyItem (string itemId)
		{
			if (SoomlaStore.assets == null)
				throw new InvalidOperationException ("The store is not initialized");
			// Only goods are searched, so a currency pack id fails, though the real store sells
			// packs too.
			VirtualGood good = SoomlaStore.assets.GetGoods ().FirstOrDefault (g => g.ItemId == itemId);
			if (good == null)
				throw new ArgumentException ("No good with item id " + itemId);
			Console.WriteLine ("store: buying " + itemId + ": the market is asked for " + good.PurchaseType.ProductId + " and answers unpaid");
		}
	}
}
