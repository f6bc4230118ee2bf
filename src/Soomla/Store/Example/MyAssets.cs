/*
 * Defines the store catalogue for the Soomla store: one lifetime good bought through the market
 * for 0.99, and no currencies, currency packs or categories.
 */
using Soomla.Store;
using UnityEngine;
using Soomla;

namespace Soomla.Store.Example {
public class MyAssets : IStoreAssets {

	
	/// <summary>
	/// NO_ADS_PRODUCT_ID is a const, so this static initializer can use it although it is declared
	/// further down.
	/// </summary>
	public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
			"No Ads",                                                        // name
			"No More Ads!",                                                  // description
			NO_ADS_PRODUCT_ID,                                                  // item id
		new PurchaseWithMarket(NO_ADS_PRODUCT_ID, 0.99));                     // the marketItem
	

	/** IStoreAsssets Implementations **/

	public int GetVersion() {
		return 1;
	}
	
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{};
	}
	
	public VirtualGood[] GetGoods() {
		// The only item returned; each other getter returns an empty array.
		return new VirtualGood[] {NO_ADS_LTVG};
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[] {};
	}
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{};
	}
	
	public const string NO_ADS_PRODUCT_ID = "no_ads";
	public const string TEST_PRODUCT_ID = "android.test.purchased";
}
}
