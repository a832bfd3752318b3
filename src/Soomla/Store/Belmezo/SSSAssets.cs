/*
 * Declares the in-game store catalogue for the Soomla store: one credits currency, a ten-credit
 * pack bought through the platform market, a lifetime no-ads good, and a chain of hit-point
 * upgrades paid in credits. The assets are static objects built once, and the IStoreAssets getters
 * wrap them in new arrays on each call. Market prices are passed to PurchaseWithMarket as decimal
 * amounts, while virtual prices are whole amounts of the credits currency.
 */
using UnityEngine;

using System.Collections.Generic;
using Soomla;

namespace Soomla.Store.Belmezo
{
    /// <summary>
    /// This class defines our game's economy and determines how our in-game
    /// assets relate to the real world.
    /// </summary>
    public class SSSAssets : IStoreAssets
    {
        /** Static virtual currencies **/
		public const string SSS_CURRENCY_ITEM_ID = "currency_sss";
		public static VirtualCurrency SSS_CURRENCY = new VirtualCurrency(
				"Credits",                                   // Name
				"",													// Description
				SSS_CURRENCY_ITEM_ID                            // Item ID
		);

		/** Static virtual currency packs **/
		public const string TEN_CREDITS_PACK_PRODUCT_ID = "10_currency_pack_sss";
		/// <summary>
		/// The pack's own item ID differs from its market product ID; buying it adds 10 units of
		/// the currency named by SSS_CURRENCY_ITEM_ID.
		/// </summary>
		public static VirtualCurrencyPack TEN_CREDITS_PACK = new VirtualCurrencyPack(
				"10 Credits",                                   // Name
				"",													// Description
				"Credits_10",                                       // Item ID
				10,                                          // Number of currencies in the pack
				SSS_CURRENCY_ITEM_ID,                           // The currency associated with this pack
				new PurchaseWithMarket(TEN_CREDITS_PACK_PRODUCT_ID, 1.99)
		);

		// Goods
		public const string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads";
		/// <summary>
		/// Used both as the item ID of the single-use HP good and as the good that every UpgradeVG
		/// below belongs to.
		/// </summary>
		public const string HP_UPGRADE_ID  = "hp_upgrade_0";

		/** Virtual Categories **/
		public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
				"General", new List<string>( new string[] { SSS_CURRENCY_ITEM_ID, TEN_CREDITS_PACK_PRODUCT_ID} )
		);

		// Lifetime purchase: No Ads!
		public static VirtualGood NO_ADS_LTVG = new LifetimeVG (
				"No Ads",
				"No More Ads!",
				NO_ADS_LIFETIME_PRODUCT_ID,
				new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, 0.99));

		/// <summary>
		/// Bought with 10 credits rather than with real money.
		/// </summary>
		public static VirtualGood HP_Upgrade_LEVEL_0 = new SingleUseVG (
				"HP Upgrade Level 0",
				"HP Upgrade for the first time",
				HP_UPGRADE_ID,
				new PurchaseWithVirtualItem (SSS_CURRENCY_ITEM_ID, 10));

		public const string HP_UPGRADE_LEVEL_1_ID = "hp_upgrade_1";
		/// <summary>
		/// Constructor order is: upgraded good ID, previous level ID, next level ID, name,
		/// description, own ID, purchase type. HP_UPGRADE_LEVEL_2_ID can be used before its
		/// declaration because a const is resolved at compile time. The levels link 1 to 2 to 3 and
		/// cost 20, 30 and 40 credits.
		/// </summary>
		public static VirtualGood HP_Upgrade_LEVEL_1 = new UpgradeVG (
				HP_UPGRADE_ID,
				null, //this is the first upgrade level, so it has no predecessor
				HP_UPGRADE_LEVEL_2_ID,
				"HP Upgrade Level 1",
				"Hit Points Upgrade Level 1",
				HP_UPGRADE_LEVEL_1_ID,
				new PurchaseWithVirtualItem (SSS_CURRENCY_ITEM_ID, 20));

		public const string HP_UPGRADE_LEVEL_2_ID = "hp_upgrade_2";
		public static VirtualGood HP_Upgrade_LEVEL_2 = new UpgradeVG (
				HP_UPGRADE_ID,
				HP_UPGRADE_LEVEL_1_ID,
				HP_UPGRADE_LEVEL_3_ID,
				"HP Upgrade Level 2",
				"Hit Points Upgrade Level 2",
				HP_UPGRADE_LEVEL_2_ID,
				new PurchaseWithVirtualItem (SSS_CURRENCY_ITEM_ID, 30));

		public const string HP_UPGRADE_LEVEL_3_ID = "hp_upgrade_3";
		/// <summary>
		/// The null next level marks level 3 as the end of the chain.
		/// </summary>
		public static VirtualGood HP_Upgrade_LEVEL_3 = new UpgradeVG (
				HP_UPGRADE_ID,
				HP_UPGRADE_LEVEL_2_ID,
				null,
				"HP Upgrade Level 3",
				"Hit Points Upgrade Level 3",
				HP_UPGRADE_LEVEL_3_ID,
				new PurchaseWithVirtualItem (SSS_CURRENCY_ITEM_ID, 40));

		    public int GetVersion () {
		        return 0;
		    }

		    public VirtualCurrency[] GetCurrencies() {
		        return new VirtualCurrency[] { SSS_CURRENCY };
		    }

		    public VirtualCurrencyPack[] GetCurrencyPacks() {
		        return new VirtualCurrencyPack[] { TEN_CREDITS_PACK };
		    }

		    /// <summary>
		    /// Returns the five goods in a fixed order, and every call creates a fresh array.
		    /// </summary>
		    public VirtualGood[] GetGoods() {
		        return new Soomla.Store.VirtualGood[] { NO_ADS_LTVG, HP_Upgrade_LEVEL_0, HP_Upgrade_LEVEL_1, HP_Upgrade_LEVEL_2, HP_Upgrade_LEVEL_3 };
		    }

		    public VirtualCategory[] GetCategories() {
		        return new VirtualCategory[] { GENERAL_CATEGORY };
		    }
		}
	}
