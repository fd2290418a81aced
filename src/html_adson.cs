/*
 * At start, calls the hosting web page's onVideoAds function with the argument "onVideo".
 */
using UnityEngine;

public class html_adson : MonoBehaviour {

	void Start () {
		Application.ExternalCall("onVideoAds",new object[]{"onVideo"});
	}
}
