/*
 * At start, asks Appodeal whether an interstitial ad is loaded.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class ads_loadpop : MonoBehaviour {
	
	void Start () {
		Appodeal.isLoaded(Appodeal.INTERSTITIAL);
	}
	
}
