// Stand-in for the AdMob plugin (ads), not AdMob: no network; a requested ad loads at once, and
// what a player would see is written out.
using System;
using UnityEngine;

public class AdMobPlugin : MonoBehaviour {
	public enum AdSize { SmartBanner }

	public static event Action AdLoaded;
	public static event Action InterstitialLoaded;

	private string adUnitId;
	private bool shown;

	public void CreateBanner (string adUnitId, AdSize size, bool isTop, string interstitialId, bool isTesting) {
		this.adUnitId = adUnitId;
	}

	public void RequestAd () {
		Debug.Log("banner requested " + adUnitId);
		if (AdLoaded != null) AdLoaded();
	}

	public void ShowBanner () {
		if (!shown) Debug.Log("banner shown");
		shown = true;
	}

	public void HideBanner () {
		if (shown) Debug.Log("banner hidden");
		shown = false;
	}

	public void RequestInterstitial () {
		if (InterstitialLoaded != null) InterstitialLoaded();
	}

	public void ShowInterstitial () { Debug.Log("interstitial shown"); }
}
