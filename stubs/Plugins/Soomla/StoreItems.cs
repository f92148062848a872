// Stand-in for the Soomla store plug-in's item types, written from ChibiTown's calls (src/Scripts/Soomla).
using System.Globalization;

namespace Soomla.Store
{
	// The game's economy, as SoomlaStore.Initialize reads it.
	public interface IStoreAssets
	{
		VirtualCurrency[] GetCurrencies();
		VirtualCurrencyPack[] GetCurrencyPacks();
	}

	public abstract class VirtualItem
	{
		public string ItemId;
		protected VirtualItem(string name, string description, string item_id) { ItemId = item_id; }
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string item_id) : base(name, description, item_id) { }
	}

	public abstract class PurchaseType { }

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;
		public PurchaseWithMarket(string product_id, double price) { MarketItem = new MarketItem { ProductId = product_id, Price = price }; }
	}

	// A product of the app market.
	public class MarketItem
	{
		public string ProductId;
		public double Price;
		public string MarketPriceAndCurrency { get { return "$" + Price.ToString("0.00", CultureInfo.InvariantCulture); } }
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;
		protected PurchasableVirtualItem(string name, string description, string item_id, PurchaseType purchase_type) : base(name, description, item_id) { PurchaseType = purchase_type; }
	}

	// A pack of currency sold on the market.
	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;
		public VirtualCurrencyPack(string name, string description, string item_id, int currency_amount, string currency_item_id, PurchaseType purchase_type)
			: base(name, description, item_id, purchase_type) { CurrencyAmount = currency_amount; CurrencyItemId = currency_item_id; }
	}

	// Goods and categories: the game defines none, their types appear in StoreAssets and StoreEventHandler.
	public class VirtualGood { }
	public class EquippableVG : VirtualGood { }
	public class UpgradeVG : VirtualGood { }
	public class VirtualCategory { }
}
