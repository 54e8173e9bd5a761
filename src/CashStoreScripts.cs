/*
 * Button that buys the remove-ads item and hides ads once it is owned. Start subscribes to store
 * events and initializes the store with CashStoreAssets if needed. It removes ads at once when the
 * balance shows an earlier purchase. A release while ads are on calls RequestBuy, which uses
 * onRequest so only one purchase is pending at a time. The purchase and cancel handlers clear that
 * flag, and a success grants the item and turns ads off through the shared admobMenu.admobState
 * flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Soomla;
using Soomla.Store;

public class CashStoreScripts : MonoBehaviour {
	
	private string buyID;
	/// <summary>
	/// True while a purchase is pending; RequestBuy sets it, and the purchase handler, the cancel
	/// handler or the catch block clears it.
	/// </summary>
	private bool onRequest;

	public GameObject AdsObj;
	public GameObject AdsMsgObj;

	private Vector3 defScale;
	

	void Start () {
		
		StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
		StoreEvents.OnMarketPurchase +=  OnMarketPurchase;
		StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;

		
		
		if (!SoomlaStore.Initialized) {
				SoomlaStore.Initialize(new CashStoreAssets());
		}
		
		// A balance above zero means the item was bought earlier, so ads are removed without a new
		// purchase.
		int itemBalance = StoreInventory.GetItemBalance(CashStoreAssets.NO_ADS_ITEM_ID);
		
		//구입한적 있으면 true !
		if(itemBalance > 0)
		{
			admobMenu.admobState = false;
			AdsObj.GetComponent<admobMenu>().removeAds();
		}

		defScale = transform.localScale;

	}
	
	
	
	void OnMouseDown(){
		transform.localScale = defScale*0.95f;
	}
	
	void OnMouseUp(){
		transform.localScale = defScale;

		//광고가 있을때
		if(admobMenu.admobState)
		{
			RequestBuy(CashStoreAssets.NO_ADS_ITEM_ID);
		}

		
		//광고가 없을때
		if(!admobMenu.admobState)
		{
			StartCoroutine(adsRemoveMsg());
		}
		
	}

	
	IEnumerator adsRemoveMsg()
	{
		AdsMsgObj.SetActive(true);
		yield return new WaitForSeconds(3);
		AdsMsgObj.SetActive(false);
	}
	

		
		
	//MARKET IN  : Request Buy Function
	private void RequestBuy(string productID) {
				
		
		// A second tap while a purchase is open is ignored until a handler or the catch block
		// clears onRequest.
		if (!onRequest) 
		{
			try
			{
				Debug.Log("productID : "+productID);
				onRequest = true;
				buyID = productID;
				StoreInventory.BuyItem(buyID);
			}catch(System.Exception e)
			{
				// Clearing the flag on failure lets the button start a new purchase.
				onRequest = false;
				Debug.Log("Exception : "+e.Message);
			}
			
		}
	}
	
	//HANDLE INIT
	
		public void OnSoomlaStoreInitialized()
		{
				// In-app billing starts in the background only after the store reports that it is
				// initialized.
				SoomlaStore.StartIabServiceInBg();
		}
	
	
	/// <summary>
	/// Unsubscribing here keeps store events from calling into a destroyed component.
	/// </summary>
	void OnDestroy(){
		SoomlaStore.StopIabServiceInBg();
		
		StoreEvents.OnSoomlaStoreInitialized -= OnSoomlaStoreInitialized;
		StoreEvents.OnMarketPurchase -=  OnMarketPurchase;
		StoreEvents.OnMarketPurchaseCancelled -= OnMarketPurchaseCancelled;
	}
	
	//MARKET IN  - ON PURCHASE 
	public void OnMarketPurchase (PurchasableVirtualItem pvi, 
	                              string purchaseToken, 
	                              Dictionary<string, string> payload){
				Debug.Log ("구매 성공 " + buyID);

				onRequest = false;
				

				// Granting one unit makes the balance check in Start pass on later launches.
				StoreInventory.GiveItem(CashStoreAssets.NO_ADS_ITEM_ID,1);			
				admobMenu.admobState = false;
				AdsObj.GetComponent<admobMenu>().removeAds();

	}

	
	public void OnMarketPurchaseCancelled(PurchasableVirtualItem pvi){
				Debug.Log ("구매 취소 " + buyID);
				onRequest = false;
	
	}
	
	
	
}
