// Stand-in for the Appodeal ad SDK: a plain ad service that prints what it shows, and the SDK's GDPR
// consent scene.
using UnityEngine;
using UnityEngine.SceneManagement;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface IInterstitialAdListener
    {
        void onInterstitialShown();
    }
}

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 3;
        public const int BANNER = 4;
        public const int BANNER_BOTTOM = 8;
        static int ready;
        static IInterstitialAdListener listener;

        // Every type named is ready from then on.
        public static void initialize(string appKey, int adTypes)
        {
            ready |= adTypes;
            Debug.Log("Ads initialize " + adTypes);
        }
        public static bool isLoaded(int adTypes)
        {
            return (ready & adTypes) == adTypes;
        }
        public static void show(int adTypes)
        {
            Debug.Log("Ads show " + adTypes);
            if (adTypes == INTERSTITIAL && listener != null)
            {
                listener.onInterstitialShown();
            }
        }
        public static void hide(int adTypes)
        {
            Debug.Log("Ads hide " + adTypes);
        }
        public static void setInterstitialCallbacks(IInterstitialAdListener interstitialAdListener)
        {
            listener = interstitialAdListener;
        }
    }

    /// <summary>
    /// The consent scene's two buttons: agreeing stores result_gdpr 1, declining 2; both go on to
    /// AppodealDemo.
    /// </summary>
    public class GdprConsent : MonoBehaviour
    {
        public void Agree()
        {
            Answer(1);
        }
        public void Decline()
        {
            Answer(2);
        }
        void Answer(int result)
        {
            PlayerPrefs.SetInt("result_gdpr", result);
            SceneManager.LoadScene("AppodealDemo");
        }
    }
}
