/*
 * Drives a ten-level select screen: Start restores the saved volume code, unpauses, and unlocks
 * buttons from the opl preference, while each LevelN loads build index N. Escape goes back to
 * MainMenu, and R erases all saved preferences.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelsSceneScripts : MonoBehaviour
{
    public static int Counter = 0;
    public GameObject[] levels;
    public GameObject Loading;

    void Start()
    {
        // Uses the same volume codes as gameplay: 3 mutes, 1 is full and 2 is half. The timeScale
        // reset undoes a pause left by a level's end panels, since timeScale carries across
        // scenes.
        if (GameManager.Instance.sounds == 3)
            AudioListener.volume = 0;
        if (GameManager.Instance.sounds == 1)
            AudioListener.volume = 1;
        Time.timeScale = 1;
        if (GameManager.Instance.sounds == 2)
            AudioListener.volume = 0.5f;
        int opl = PlayerPrefs.GetInt("opl");
        // Opens levels[0] to levels[opl], at most to the last; PlayerPrefs returns 0 when opl is
        // unset, so the first level is always open.
        for (int i = 0; i <= opl && i < levels.Length; i++)
        {
            levels[i].GetComponent<Button>().interactable = true;
            levels[i].transform.FindChild("Lock").GetComponent<Image>().enabled = false;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel("MainMenu");

        // DeleteAll removes every key, including opl and TotalCoins, so on the next visit only the
        // first level is open.
        if (Input.GetKeyDown(KeyCode.R))
            PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Each button opens the right level only if the build index matches the order of the level
    /// scenes in the build.
    /// </summary>
    public void Level1()
    {
        Application.LoadLevel(1);
        Loading.SetActive(true);
    }
    public void Level2()
    {
        Application.LoadLevel(2);
        Loading.SetActive(true);
    }
    public void Level3()
    {
        Application.LoadLevel(3);
        Loading.SetActive(true);
    }
    public void Level4()
    {
        Application.LoadLevel(4);
        Loading.SetActive(true);
    }
    public void Level5()
    {
        Application.LoadLevel(5);
        Loading.SetActive(true);
    }
    public void Level6()
    {
        Application.LoadLevel(6);
        Loading.SetActive(true);
    }
    public void Level7()
    {
        Application.LoadLevel(7);
        Loading.SetActive(true);
    }
    public void Level8()
    {
        Application.LoadLevel(8);
        Loading.SetActive(true);
    }
    public void Level9()
    {
        Application.LoadLevel(9);
        Loading.SetActive(true);
    }
    public void Level10()
    {
        Application.LoadLevel(10);
        Loading.SetActive(true);
    }
    public void Back()
    {
        Application.LoadLevel("MainMenu");
        // An ad is shown only when ShowAds is below 1 (an unset key reads 0) and an ad is ready.
        if (PlayerPrefs.GetInt("ShowAds") < 1 && Advertisement.IsReady())
            Advertisement.Show();
        Loading.SetActive(true);
    }
}
