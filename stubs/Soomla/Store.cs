// Stand-in for the store (Soomla.Store), which can't be had here: it answers unpaid. A purchase asked for
// raises no purchase event and a restore finishes with false; only a test's own call raises an event.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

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

	public class PurchaseWithMarket
	{
		public readonly string productId;

		public PurchaseWithMarket (string productId, double price) { this.productId = productId; }
	}

	public class PurchasableVirtualItem
	{
		public readonly PurchaseWithMarket PurchaseType;

		public PurchasableVirtualItem (PurchaseWithMarket purchaseType) { PurchaseType = purchaseType; }
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood (PurchaseWithMarket purchaseType) : base (purchaseType) { }
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG (string name, string description, string itemId, PurchaseWithMarket purchaseType) : base (purchaseType) { }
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

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnMarketRefund;
		public static Action<bool> OnRestoreTransactionsFinished;

		internal static void Reset ()
		{
			OnMarketPurchase = delegate { };
			OnMarketRefund = delegate { };
			OnRestoreTransactionsFinished = delegate { };
		}

		static StoreEvents () { Reset (); }
	}

	public static class SoomlaStore
	{
		static IStoreAssets assets;

		public static void Initialize (IStoreAssets storeAssets) { assets = storeAssets; }

		public static void StartIabServiceInBg () { Debug.Log ("Store: billing service started"); }

		public static void BuyMarketItem (string productId, string payload)
		{
			bool known = assets != null && assets.GetGoods ().Any (g => g.PurchaseType.productId == productId);
			Debug.Log ("Store: " + (known ? "purchase of " + productId + " not paid" : "no item " + productId));
		}

		public static void RestoreTransactions ()
		{
			Debug.Log ("Store: nothing to restore");
			StoreEvents.OnRestoreTransactionsFinished (false);
		}
	}
}
