/*
 * Shows an Appodeal banner at the bottom of the screen as soon as this object starts.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class ads_banner : MonoBehaviour {

	void Start ()
	{
		Appodeal.show(Appodeal.BANNER_BOTTOM);
	
	}
}
