/*
 * Defines the store catalogue given to the store library through IStoreAssets: five lifetime
 * goods, one that removes ads and four that unlock levels two to five. Each good is bought once
 * through the platform market at 0.99. The goods are static fields built when the class is first
 * used, and GetGoods returns all five in one array. Currencies, currency packs and categories come
 * back as empty arrays rather than null.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;


public class IAPAssetsScript : IStoreAssets
{

		/** Virtual Goods **/

		public const string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads";
		/// <summary>
		/// Market product IDs passed to PurchaseWithMarket below; they are separate from the item
		/// ids given to each LifetimeVG.
		/// </summary>
		public const string ULVL2_LIFETIME_PRODUCT_ID = "com.gallanor.handball.unlock_level_two";
		public const string ULVL3_LIFETIME_PRODUCT_ID = "com.gallanor.handball.unlock_level_three";
		public const string ULVL4_LIFETIME_PRODUCT_ID = "com.gallanor.handball.unlock_level_four";
		public const string ULVL5_LIFETIME_PRODUCT_ID = "com.gallanor.handball.unlock_level_five";
		
		/// <summary>
		/// The arguments are name, description, item id and purchase type, so a good pairs the
		/// store's item id with a market product id and price.
		/// </summary>
		public  static VirtualGood NO_ADS_LTVG = new LifetimeVG(
				"No Ads", 						   // name
				"No More Ads!",       // description
				"no_ads",          // item id
				new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, 0.99));

		public  static VirtualGood ULVL2_LTVG = new LifetimeVG(
				"Handball Unlock Level 2", 						   // name
				"Unlocks Level 2",       // description
				"unlock_level_two",          // item id
				new PurchaseWithMarket(ULVL2_LIFETIME_PRODUCT_ID, 0.99));
		
		public  static VirtualGood ULVL3_LTVG = new LifetimeVG(
				"Handball Unlock Level 3", 						   // name
				"Unlocks Level 3",       // description
				"unlock_level_three",          // item id
				new PurchaseWithMarket(ULVL3_LIFETIME_PRODUCT_ID, 0.99));
		
		public  static VirtualGood ULVL4_LTVG = new LifetimeVG(
				"Handball Unlock Level 4", 						   // name
				"Unlocks Level 4",       // description
				"unlock_level_four",          // item id
				new PurchaseWithMarket(ULVL4_LIFETIME_PRODUCT_ID, 0.99));
		
		public  static VirtualGood ULVL5_LTVG = new LifetimeVG(
				"Handball Unlock Level 5", 						   // name
				"Unlocks Level 5",       // description
				"unlock_level_five",          // item id
				new PurchaseWithMarket(ULVL5_LIFETIME_PRODUCT_ID, 0.99));


		/** Store Assets Methods **/

		public int GetVersion() {
			return 1;
		}

		public VirtualCurrency[] GetCurrencies() {
			// An empty array rather than null, since the catalogue sells goods only.
			return new VirtualCurrency[]{};
		}

		public VirtualGood[] GetGoods() {
			return new VirtualGood[]{NO_ADS_LTVG,ULVL2_LTVG,ULVL3_LTVG,ULVL4_LTVG,ULVL5_LTVG};
		}

		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[]{};
		}

		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[]{};
		}
}
