/*
 * Drives the level-select screen: Start unlocks buttons up to the saved opl progress, and each
 * LevelN method loads the scene with build index N and shows the Loading object. Escape returns to
 * MainMenu, and Back also starts a coroutine that waits for a Unity ad.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;

public class LevelsSceneScript : MonoBehaviour
{

    public static int Counter = 0;
    public GameObject[] levels;
    public GameObject Loading;

    void Start()
    {
        int opl = PlayerPrefs.GetInt("opl");
        // Unlocks levels[0] through levels[opl] by enabling each Button and hiding its Lock child
        // image, so with opl = 3 four entries open. opl reads 0 when unset, so the first entry
        // always opens.
        for (int i = 0; i <= opl; i++)
        {
            levels[i].GetComponent<Button>().interactable = true;
            levels[i].transform.FindChild("Lock").GetComponent<Image>().enabled = false;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel("MainMenu");
    }
 
    public void Level1()
    {
        // Scenes are loaded by build index, so each LevelN method depends on the scene order in
        // the build settings.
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
    public void Level11()
    {
        Application.LoadLevel(11);
        Loading.SetActive(true);
    }
    public void Level12()
    {
        Application.LoadLevel(12);
        Loading.SetActive(true);
    }
    public void Level13()
    {
        Application.LoadLevel(13);
        Loading.SetActive(true);
    }
    public void Level14()
    {
        Application.LoadLevel(14);
        Loading.SetActive(true);
    }
    public void Level15()
    {
        Application.LoadLevel(15);
        Loading.SetActive(true);
    }
    public void Level16()
    {
        Application.LoadLevel(16);
        Loading.SetActive(true);
    }
    public void Level17()
    {
        Application.LoadLevel(17);
        Loading.SetActive(true);
    }
    public void Level18()
    {
        Application.LoadLevel(18);
        Loading.SetActive(true);
    }
    public void Level19()
    {
        Application.LoadLevel(19);
        Loading.SetActive(true);
    }
    public void Level20()
    {
        Application.LoadLevel(20);
        Loading.SetActive(true);
    }
    /// <summary>
    /// Unlike the level buttons, leaving this screen also requests an ad through ShowAd.
    /// </summary>
    public void Back()
    {
        Application.LoadLevel("MainMenu");
        Loading.SetActive(true);
        StartCoroutine(ShowAd());
    }

    /// <summary>
    /// Checks once per frame, using yield return null, until Advertisement.IsReady reports an ad,
    /// then shows it.
    /// </summary>
    IEnumerator ShowAd()
    {
        while (!Advertisement.IsReady())
        {
            yield return null;
        }

        Advertisement.Show();
    }
}
