// Stand-in for the Soomla store plug-in (billing service), written from ChibiTown's calls: no market here, it answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ChibiTown.Tests")]

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		// Set only by a test's own call (the tests assembly sees internals): the market pays the purchases.
		internal static bool market_pays;

		public static bool Initialized { get; internal set; }

		public static void Initialize(IStoreAssets assets)
		{
			StoreInfo.SetStoreAssets(assets);
			Initialized = true;
			StoreEvents.OnSoomlaStoreInitialized?.Invoke();
		}

		/// <summary>
		/// Raises the event at once; no billing service is started here.
		/// </summary>
		public static void StartIabServiceInBg() { StoreEvents.OnIabServiceStarted?.Invoke(); }

		public static void StopIabServiceInBg() { StoreEvents.OnIabServiceStopped?.Invoke(); }
	}

	public static class StoreInfo
	{
		internal static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();
		static Dictionary<string, PurchasableVirtualItem> products = new Dictionary<string, PurchasableVirtualItem>();

		internal static void SetStoreAssets(IStoreAssets assets)
		{
			Clear();
			foreach (VirtualCurrency c in assets.GetCurrencies()) items[c.ItemId] = c;
			foreach (VirtualCurrencyPack p in assets.GetCurrencyPacks()) {
				items[p.ItemId] = p;
				products[((PurchaseWithMarket)p.PurchaseType).MarketItem.ProductId] = p;
			}
		}

		internal static void Clear() { items.Clear(); products.Clear(); }

		public static PurchasableVirtualItem GetPurchasableItemWithProductId(string product_id) { return products[product_id]; }
	}

	// Balances live in PlayerPrefs (soomla_balance_<itemId>), so they last across runs.
	public static class StoreInventory
	{
		public static int GetItemBalance(string item_id) { return PlayerPrefs.GetInt("soomla_balance_" + item_id); }

		public static void GiveItem(string item_id, int amount) { change(item_id, amount); }

		public static void TakeItem(string item_id, int amount) { change(item_id, -amount); }

		static void change(string item_id, int amount)
		{
			int old_balance = GetItemBalance(item_id), balance = Math.Max(0, old_balance + amount);
			PlayerPrefs.SetInt("soomla_balance_" + item_id, balance);
			PlayerPrefs.Save();
			// Only the currency balance event is raised, and the cast takes item_id to name a
			// VirtualCurrency, since this stub defines no goods.
			StoreEvents.OnCurrencyBalanceChanged?.Invoke((VirtualCurrency)StoreInfo.items[item_id], balance, balance - old_balance);
		}

		// Asks the market for a pack; its answer comes on the next frame.
		public static void BuyItem(string item_id)
		{
			VirtualCurrencyPack pack = (VirtualCurrencyPack)StoreInfo.items[item_id];
			// The answer is fixed when the purchase starts: unless a test has set market_pays, it
			// comes back cancelled a frame later, where the real store hands the purchase to the
			// app market.
			bool paid = SoomlaStore.market_pays;
			StoreEvents.OnMarketPurchaseStarted?.Invoke(pack);
			StoreEvents.answers.Add(() => {
				Debug.Log("Market: " + item_id + (paid ? " paid" : " not paid"));
				if (!paid) { StoreEvents.OnMarketPurchaseCancelled?.Invoke(pack); return; }
				GiveItem(pack.CurrencyItemId, pack.CurrencyAmount);
				StoreEvents.OnMarketPurchase?.Invoke(pack, "", new Dictionary<string, string>());
				StoreEvents.OnItemPurchased?.Invoke(pack, "");
			});
		}
	}

	// The store's events; Runtime.reset forgets the handlers and the store's state.
	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnMarketRefund, OnMarketPurchaseStarted, OnItemPurchaseStarted, OnMarketPurchaseCancelled;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<EquippableVG> OnGoodEquipped, OnGoodUnEquipped;
		public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
		public static Action OnBillingSupported, OnBillingNotSupported, OnRestoreTransactionsStarted, OnSoomlaStoreInitialized, OnIabServiceStarted, OnIabServiceStopped;
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static Action<bool> OnRestoreTransactionsFinished;
		public static Action<int> OnUnexpectedStoreError;

		internal static List<Action> answers = new List<Action>();

		static StoreEvents()
		{
			Runtime.frameUpdate += () => {
				Action[] due = answers.ToArray();
				answers.Clear();
				foreach (Action a in due) a();
			};
			Runtime.reset += () => {
				foreach (var f in typeof(StoreEvents).GetFields()) f.SetValue(null, null);
				answers.Clear();
				StoreInfo.Clear();
				SoomlaStore.Initialized = false;
				SoomlaStore.market_pays = false;
			};
		}
	}
}
