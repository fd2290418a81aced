/*
 * Holds end-of-game buttons and listens for Appodeal interstitial events through a static instance
 * set in Awake.
 */
using UnityEngine;
public class UI_Game : MonoBehaviour, AppodealAds.Unity.Common.IInterstitialAdListener
{
    public static UI_Game instance;
    public GameObject panel_menu;
    public GameObject panel_end;
    /// <summary>
    /// Static, so it survives scene reloads and counts retries for the whole session.
    /// </summary>
    static int numGo = 0;
    public static UI_Game In
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        instance = this;
        AppodealAds.Unity.Api.Appodeal.setInterstitialCallbacks(this);
    }
    // Use this for initialization
    void Start()
    {


    }

    /// <summary>
    /// Only the first retry of a session tries to show an interstitial. Later retries, or a first
    /// retry with no ad loaded, reload the scene at once.
    /// </summary>
    public void BtnRetry()
    {
        if(numGo >= 1)
        {
            Application.LoadLevel(Application.loadedLevel);
        }
        else 
        {
            if (AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL))
            {
                AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
            }
            else
            {
                Application.LoadLevel(Application.loadedLevel);
            }

        }
        

        numGo++;
    }
    public void BtnExit()
    {

        
        // Shows an ad if one is loaded, then loads the name scene either way.
        if (AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL))
            {
                AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);

            }
           
        

        Application.LoadLevel("rm_name");

        
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Reloads the current scene as soon as an ad is shown.
    /// </summary>
    public void onInterstitialShown()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
    public void onInterstitialLoaded(bool isPrecache)
    {
    }
    public void onInterstitialFailedToLoad()
    {
    }
    public void onInterstitialClicked()
    {
    }
    public void onInterstitialExpired()
    {
    }
    public void onInterstitialClosed()
    {
    }
}
