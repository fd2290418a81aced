/*
 * Opens the GDPR scene while result_gdpr is 0, and otherwise opens AppodealDemo.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loading : MonoBehaviour {

	void Start () {
        // A missing key reads as 0, so a first launch goes to GDPR.
        if(PlayerPrefs.GetInt("result_gdpr") == 0)
        {
            SceneManager.LoadScene("GDPR");
        }
        else
        {
            SceneManager.LoadScene("AppodealDemo");
        }
	}
}
