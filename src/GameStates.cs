/*
 * Ends a level. LevelFail pauses, mutes and shows the fail panel at once, while LevelComplete does
 * the same after a two-second wait and then records progress.
 */
using System.Collections;
using UnityEngine;

public class GameStates : MonoBehaviour
{
    public GameObject LevelCompPanel;
    public GameObject LevelFailPanel;
    private int completions;

    void Start()
    {
    }

    void Update()
    {
    }

    public void LevelComplete()
    {
        StartCoroutine(Waittocomplete());
    }

    public void LevelFail()
    {
        Time.timeScale = 0;
        LevelFailPanel.SetActive(true);
        AudioListener.volume = 0;
    }

    IEnumerator Waittocomplete()
    {
        yield return new WaitForSeconds(2f);
        Time.timeScale = 0;
        LevelCompPanel.SetActive(true);
        AudioListener.volume = 0;

        // completions makes the save run once per instance. opl holds the highest finished build
        // index, which the level screens read to unlock buttons, and finishing Level20 never
        // writes it.
        if (completions == 0)
        {
            if (Application.loadedLevelName != "Level20" && PlayerPrefs.GetInt("opl") < Application.loadedLevel)
            {
                PlayerPrefs.SetInt("opl", Application.loadedLevel);
            }
            completions = 1;
        }
    }
}
