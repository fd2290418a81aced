/*
 * Runs the name entry and play screen. Names are saved in PlayerPrefs under "name", and the player
 * leader reads that key in its Start.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_Name : MonoBehaviour
{
    public InputField inputName;
    public GameObject panel_load;
    void Start()
    {
        if (!PlayerPrefs.HasKey("name"))
        {
            // A first launch saves "player" plus a number from 100 to 9999. The input field is
            // only filled when a name was already saved.
            PlayerPrefs.SetString("name", "player"+ Random.RandomRange(100,10000));
        }
        else
        {
            inputName.text = PlayerPrefs.GetString("name");
        }
    }
    public void setName()
    {
        PlayerPrefs.SetString("name", inputName.text);
    }

    public void btnPlay()
    {
        panel_load.active = true;
        // Android and iPhone load the mobile scene; every other platform loads the desktop scene.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.LoadLevelAsync("rm_gameMoblie");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.LoadLevelAsync("rm_gameMoblie");
        }
        else
        {
            Application.LoadLevelAsync("rm_game1");
        }
       
    }
}
