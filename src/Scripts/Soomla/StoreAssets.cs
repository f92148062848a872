using Soomla.Store;

namespace Soomla.Store.Asset
{
	/// <summary>
	/// This class defines our game's economy and the assets that can be managed.
	///  - Virtual Currency
	///  - Virtual Goods
	///  - Virtual Categories
	/// </summary>
	public class AssetStore : IStoreAssets 
	{
		#region SoomlaStore asset Definitions

		/// <summary>
		/// see parent.
		/// </summary>
		public int GetVersion() {
			return 0;
		}

		/// <summary>
		/// see parent.
		/// </summary>
		public VirtualCurrency[] GetCurrencies() {
			// The single currency uses the ID "Coins", the same ID Main uses for GetItemBalance
			// and TakeItem.
			return new VirtualCurrency[]{ CURRENCY };
		}
		
		/// <summary>
		/// see parent.
		/// </summary>
		public VirtualGood[] GetGoods() {
			// Returns empty arrays, not null, when there is nothing of a kind.
			return new VirtualGood[]{ };
		}

		/// <summary>
		/// see parent.
		/// </summary>
		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[] {};
		}

		/// <summary>
		/// see parent.
		/// </summary>
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			// All four packs, including the sale pack, credit the same "Coins" currency.
			return new VirtualCurrencyPack[] {
				COINS_PACK1, 
				COINS_PACK2,
				COINS_PACK3, 
				COINS_PACK2_SALE
			};
		}

		/** STATIC DATA **/

		/** Virtual Currency **/

		/// <summary>
		/// Id of the "Coin" virtual currency.
		/// </summary>
		public const string CURRENCY_ITEM_ID 	   = "Coins";
        public const string sufix = "";
		/// <summary>
		/// Virtual currency that represents the "Coin" item.
		/// </summary>
		public static VirtualCurrency CURRENCY = new VirtualCurrency(
			"Coins",  													// Name
			"",															// Description
			CURRENCY_ITEM_ID											// Item ID
		);


		/** Virtual Currency Packs **/

		/// <summary>
		/// Id of the "Coins set 1" purchase product.
		/// </summary>
        public const string COINS_PACK1_PRODUCT_ID = "1000_coins";

		/// <summary>
		/// Id of the "Coins set 2" purchase product.
		/// </summary>
        public const string COINS_PACK2_PRODUCT_ID = "5000_coins";

		/// <summary>
		/// The sale pack gives the same 5000 coins as COINS_PACK2, at 1.99 instead of 2.99.
		/// </summary>
		public const string COINS_PACK2_SALE_PRODUCT_ID  = "5000_coins_sale";

		/// <summary>
		/// Each pack's item ID is written as the same text as its product ID; both strings must be
		/// changed together.
		/// </summary>
		public const string COINS_PACK3_PRODUCT_ID = "10000_coins";


		/// <summary>
		/// Virtual currency pack that represents the "Coins set 1" item.
		/// </summary>
		public static VirtualCurrencyPack COINS_PACK1 = new VirtualCurrencyPack (
			"1000 COINS",                   			// Name
			"1000 coins",     							// Description
			"1000_coins",           						// Virtual currency item ID
			(int)1000,                              // Number of currencies in the pack
			CURRENCY_ITEM_ID,                       // ID of the currency associated with this pack
			new PurchaseWithMarket(COINS_PACK1_PRODUCT_ID, 0.99)	// Purchase type association
			);

		/// <summary>
		/// Virtual currency pack that represents the "Coins set 2" item.
		/// </summary>
		public static VirtualCurrencyPack COINS_PACK2 = new VirtualCurrencyPack (
			"5000 COINS",                   			// Name
			"5000 coins",     							// Description
			"5000_coins",           						// Virtual currency item ID
			(int)5000,                              // Number of currencies in the pack
			CURRENCY_ITEM_ID,                       // ID of the currency associated with this pack
			new PurchaseWithMarket(COINS_PACK2_PRODUCT_ID, 2.99)	// Purchase type association
			);

		public static VirtualCurrencyPack COINS_PACK2_SALE = new VirtualCurrencyPack (
			"5000 COINS SALE",                   			// Name
			"5000 coins sale",     							// Description
			"5000_coins_sale",           						// Virtual currency item ID
			(int)5000,                              // Number of currencies in the pack
			CURRENCY_ITEM_ID,                       // ID of the currency associated with this pack
			new PurchaseWithMarket(COINS_PACK2_SALE_PRODUCT_ID, 1.99)	// Purchase type association
			);


		/// <summary>
		/// Cost per 1000 coins: 0.99 for pack 1, 0.598 for pack 2, 0.599 for pack 3, 0.398 for the
		/// sale pack.
		/// </summary>
		public static VirtualCurrencyPack COINS_PACK3 = new VirtualCurrencyPack (
			"10000 COINS",                   			// Name
			"10000 coins",     							// Description
			"10000_coins",           						// Virtual currency item ID
			(int)10000,                              // Number of currencies in the pack
			CURRENCY_ITEM_ID,                       // ID of the currency associated with this pack
			new PurchaseWithMarket(COINS_PACK3_PRODUCT_ID, 5.99)	// Purchase type association
			);

		#endregion


	}
}
