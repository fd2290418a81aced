/*
 * Initializes Appodeal for interstitial and banner ads, then loads the rm_name scene four seconds
 * later.
 */
using UnityEngine;
using System.Collections;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class ads_loading : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// The two ad types are combined as bit flags in one call.
		Appodeal.initialize ("YOUR_APPODEAL_APP_KEY", Appodeal.INTERSTITIAL | Appodeal.BANNER);
		StartCoroutine (loading_begin ());
	}
	IEnumerator loading_begin(){
		yield return new WaitForSeconds(4);
		Application.LoadLevel ("rm_name");
	}
}
