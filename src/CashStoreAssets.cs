/*
 * Describes the store catalog handed to SoomlaStore.Initialize: a single good bought through the
 * market, with every currency, currency-pack and category list left empty.
 */
using Soomla.Store;

public class CashStoreAssets : IStoreAssets 
{
    public const string NO_ADS_ITEM_ID = "item_remove_ads";
	/// <summary>
	/// The market product ID reuses the item ID, so one constant names the good both in the
	/// inventory and in the market purchase.
	/// </summary>
	public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
		"REMOVE ADS",                         	// 이름
		"REMOVE ADS",       // 설명
		NO_ADS_ITEM_ID,              // 아이템 ID
		new PurchaseWithMarket(  
			NO_ADS_ITEM_ID,
			0.99));       // 가격
	
	
	public int GetVersion() 
	{
		return 0;
	}
	
	// 가상 통화 리스트 
	public VirtualCurrency[] GetCurrencies() 
	{
		return new VirtualCurrency[]{};
	}
	

	public VirtualGood[] GetGoods(){


		return new VirtualGood[] {NO_ADS_LTVG};
	}
	
	// 가상 통화팩 리스트
	public VirtualCurrencyPack[] GetCurrencyPacks() 
	{
		return new VirtualCurrencyPack[] {};
	}
	

	public VirtualCategory[] GetCategories() 
	{
		return new VirtualCategory[] {};
	}
}
