using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class ads_remove : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Hides any bottom banner shown by ads_banner once this scene starts.
		Appodeal.hide (Appodeal.BANNER);


	}
}
