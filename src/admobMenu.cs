/*
 * Wraps AdMobPlugin for a smart banner and interstitials, gated by the static admobState flag that
 * the purchase code clears. Start creates and requests the banner only while ads are on. The
 * loaded events show the banner or the interstitial as each arrives. removeAds hides the banner
 * after half a second and keeps doing so every half second, since the coroutine restarts itself.
 */
using UnityEngine;
using System.Collections;


[RequireComponent (typeof (AdMobPlugin))]
public class admobMenu : MonoBehaviour {
		private const string AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    private const string INTERSTITIAL_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
    		
    	private Rect buttonPositionShowAds;
    	private Rect buttonPositionHideAds;
    	private Rect buttonPositionShowInterstitial;
    
    	private AdMobPlugin admob;
    	
    /// <summary>
    /// Static, so every instance and the store script share it; true means ads are shown.
    /// </summary>
    public static bool admobState = true;
		
    		void Start () {
		
				admob = GetComponent<AdMobPlugin> ();
				if(admobState)
				{				
				    admob.CreateBanner (AD_UNIT_ID, AdMobPlugin.AdSize.SmartBanner, true, INTERSTITIAL_ID, false);
				    admob.RequestAd ();
						
				}
		}		
		
		public void removeAds()
		{
				StartCoroutine (removeAdsLoop());				
		}
		
		IEnumerator removeAdsLoop()
		{
		    yield return new WaitForSeconds (0.5f);			
				hideBanner ();
				StartCoroutine (removeAdsLoop());				

		}

	void OnEnable () {
		// Handlers are attached only if ads are on at enable time; OnDisable detaches them either
		// way.
		if(admobState)
		{		
					AdMobPlugin.AdLoaded += HandleAdLoaded;					
			    AdMobPlugin.InterstitialLoaded += HandleInterstitialLoaded;
		}
				
	}
	
	void OnDisable () {
				AdMobPlugin.AdLoaded -= HandleAdLoaded;				
				AdMobPlugin.InterstitialLoaded -= HandleInterstitialLoaded;
	}
	
	public void requestAds()
	{
			if(admobState)
			{	
				admob.RequestAd ();				
			}
	}
	

	public void HandleAdLoaded () {
		admob.ShowBanner ();
	}
	
	public void hideBanner () {
		admob.HideBanner ();
	}
	
	/// <summary>
	/// This only requests the interstitial; HandleInterstitialLoaded shows it once loading
	/// finishes.
	/// </summary>
	public void InterstitialShow(){
		admob.RequestInterstitial ();
	}
	
	private void HandleInterstitialLoaded () {
		admob.ShowInterstitial ();
	}
}
