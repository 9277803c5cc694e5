/*
 * Runs the main menu: Escape and Exit quit the app, RateUs and MoreFun open web pages, and PlayBtn
 * calls AdsCall before loading the level screen.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour
{

    public static int Counter = 0;

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }

    public void PlayBtn()
    {
        AdsCall();
        Application.LoadLevel("LevelsScene");
    }

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.offroad.driving.simulator");
    }

    public void MoreFun()
    {
        Application.OpenURL("https://play.google.com/store/search?q=examplestudio&hl=en");
    }

    public void Exit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Follows the same pattern as GamePlayButtons.AdsCall but with its own static Counter: a Unity
    /// ad if one is ready on the first call, an AdmobAds interstitial on the second, and nothing
    /// afterwards.
    /// </summary>
    public void AdsCall()
    {
        if (Counter == 0)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            Counter++;
        }
        else if (Counter == 1)
        {
            GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().ShowInterstitial();
            Counter++;
        }
    }
}
