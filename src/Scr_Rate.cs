/*
 * Opens a store page chosen by platform: iPhone and the macOS editor get the iOS page, and every
 * other platform gets the Android page.
 */
using UnityEngine;

public class Scr_Rate : MonoBehaviour
{
    public void btnRate()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://store.example/android/app");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            Application.OpenURL("https://store.example/ios/app");
        }
        else
        {
            Application.OpenURL("https://store.example/android/app");
        }
    }
}
