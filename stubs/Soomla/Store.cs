// Stand-in for the Soomla Store plug-in: store metadata, item balances kept in PlayerPrefs so they
// last between runs, and billing. Billing is not rebuilt: a market purchase answers unpaid
// (cancelled, nothing given) unless a test's own call sets StoreInventory.BillingPaysForTests. The
// market's own record of what it was paid, per device (data folder), lives outside the game's
// files and its restarts; restoring answers from it alone.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla
{
	public static class SoomlaUtils
	{
		public static void LogDebug(string tag, string message) { Debug.Log(tag + ": " + message); }
	}
}

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public abstract class VirtualItem
	{
		public string Name, ItemId;
		protected VirtualItem(string name, string description, string itemId) { Name = name; ItemId = itemId; }
		string Key { get { return "soomla.balance." + ItemId; } }
		public int GetBalance() { return PlayerPrefs.GetInt(Key, 0); }
		public int ResetBalance(int balance)
		{
			int added = balance - GetBalance();
			PlayerPrefs.SetInt(Key, balance);
			PlayerPrefs.Save();
			if (this is VirtualCurrency) StoreEvents.OnCurrencyBalanceChanged((VirtualCurrency)this, balance, added);
			else if (this is VirtualGood) StoreEvents.OnGoodBalanceChanged((VirtualGood)this, balance, added);
			return balance;
		}
		public int Give(int amount) { return ResetBalance(GetBalance() + amount); }
		public int Take(int amount) { return ResetBalance(Math.Max(0, GetBalance() - amount)); }
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public abstract class PurchaseType
	{
	}

	public class MarketItem
	{
		public enum Consumable { NONCONSUMABLE, CONSUMABLE, SUBSCRIPTION }
		public Consumable consumable;
		public double Price;
		public string MarketPriceAndCurrency;
		public MarketItem(string productId, Consumable consumable, double price)
		{
			this.consumable = consumable;
			Price = price;
			MarketPriceAndCurrency = "USD" + price.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;
		public PurchaseWithMarket(MarketItem marketItem) { MarketItem = marketItem; }
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;
		public string ID { get { return ItemId; } }
		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId) { PurchaseType = purchaseType; }
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class EquippableVG : LifetimeVG
	{
		public EquippableVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class UpgradeVG : LifetimeVG
	{
		public UpgradeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public VirtualCurrencyPack(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCategory
	{
		public string Name;
		public List<string> GoodItemIds;
		public VirtualCategory(string name, List<string> goodItemIds) { Name = name; GoodItemIds = goodItemIds; }
	}

	public static class StoreInfo
	{
		public static List<VirtualGood> Goods = new List<VirtualGood>();
		public static List<VirtualCurrency> Currencies = new List<VirtualCurrency>();

		public static VirtualItem GetItemByItemId(string itemId)
		{
			foreach (var c in Currencies) if (c.ItemId == itemId) return c;
			foreach (var g in Goods) if (g.ItemId == itemId) return g;
			throw new KeyNotFoundException("Virtual item not found: " + itemId);
		}
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketRefund = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
		public static Action<EquippableVG> OnGoodEquipped = delegate { };
		public static Action<EquippableVG> OnGoodUnEquipped = delegate { };
		public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade = delegate { };
		public static Action OnBillingSupported = delegate { };
		public static Action OnBillingNotSupported = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate { };
		public static Action<string> OnUnexpectedErrorInStore = delegate { };
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		public static Action OnRestoreTransactionsStarted = delegate { };
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action OnIabServiceStarted = delegate { };
		public static Action OnIabServiceStopped = delegate { };
	}

	public static class SoomlaStore
	{
		public static void Initialize(IStoreAssets assets)
		{
			StoreInfo.Goods = new List<VirtualGood>(assets.GetGoods());
			StoreInfo.Currencies = new List<VirtualCurrency>(assets.GetCurrencies());
			StoreEvents.OnSoomlaStoreInitialized();
		}

		/// <summary>Restores the purchases the market knows of: each good sold for money is owned
		/// exactly when the market was paid for it on this device, whatever the local balance says.</summary>
		public static void RefreshInventory()
		{
			StoreEvents.OnRestoreTransactionsStarted();
			List<string> paid;
			StoreInventory.paid.TryGetValue(Application.persistentDataPath, out paid);
			foreach (var good in StoreInfo.Goods)
				if (good.PurchaseType is PurchaseWithMarket) good.ResetBalance(paid != null && paid.Contains(good.ItemId) ? 1 : 0);
			StoreEvents.OnRestoreTransactionsFinished(true);
		}
	}

	public static class StoreInventory
	{
		/// <summary>Only a test sets this: the billing stand-in then pays instead of answering unpaid.</summary>
		public static bool BillingPaysForTests;
		/// <summary>The market's record: what it was paid for, per device. Readonly, so a restart of the
		/// game (Engine.Reset) keeps it, as a server keeps it.</summary>
		internal static readonly Dictionary<string, List<string>> paid = new Dictionary<string, List<string>>();
		static int orders;

		public static void BuyItem(string itemId, string payload)
		{
			var item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
			if (!(item.PurchaseType is PurchaseWithMarket)) throw new InvalidOperationException(itemId + " is not sold for money");
			StoreEvents.OnMarketPurchaseStarted(item);
			if (!BillingPaysForTests)
			{
				StoreEvents.OnMarketPurchaseCancelled(item);
				return;
			}
			if (!paid.ContainsKey(Application.persistentDataPath)) paid[Application.persistentDataPath] = new List<string>();
			paid[Application.persistentDataPath].Add(itemId);
			item.Give(1);
			StoreEvents.OnMarketPurchase(item, payload, new Dictionary<string, string> { { "orderId", "order." + (++orders) } });
		}
	}
}
