/*
 * At start, calls the hosting web page's offVideoAds function with the argument "offVideo".
 */
using UnityEngine;

public class html_adsoff : MonoBehaviour {
	
	void Start () {
		Application.ExternalCall("offVideoAds",new object[]{"offVideo"});
	}
}
