/*
 * Keeps a mute setting in PlayerPrefs, where "audiom" = "on" means muted. The setting controls
 * global volume and which of two buttons is visible.
 */
using UnityEngine;

public class scr_audioMute : MonoBehaviour {

    public GameObject[] btnMute;
	// Use this for initialization
	void Awake () {
        if (PlayerPrefs.GetString("audiom") == "on")
        {
             btnMute[0].SetActive(false);
             btnMute[1].SetActive(true);
            AudioListener.volume = 0;
        }
        else
        {
             btnMute[0].SetActive(true);
             btnMute[1].SetActive(false);
            AudioListener.volume = 1;
        }
    }

    public void btnMuteOn()
    {
        // Button 0 is visible while sound is on, so its state decides which way the toggle goes,
        // and the choice is saved.
        if (btnMute[0].activeSelf)
        {
            btnMute[0].SetActive(false);
            btnMute[1].SetActive(true);
            PlayerPrefs.SetString("audiom", "on");
            AudioListener.volume = 0;
        }
        else
        {
            btnMute[0].SetActive(true);
            btnMute[1].SetActive(false);
            PlayerPrefs.SetString("audiom", "off");
            AudioListener.volume = 1;
        }
    }

    public void btnMuteOff()
    {
    }
}
