using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the start's own scenes and typed commands, as a player would, with a fresh run's state.
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        MainMenu.Counter = GamePlayButtons.Counter = 0;
        GameManager.Instance.sounds = 1;
    }

    // Starts the game as a new run would: time and sound at their first values.
    protected static void Start(params string[] args)
    {
        Time.timeScale = AudioListener.volume = 1;
        Application.quit = false;
        Game.Start(args);
    }

    // Runs the commands and returns what they printed.
    protected string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string c in commands)
            Game.Do(c);
        return output.ToString();
    }

    protected static string Scene => Application.loadedLevelName;
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static bool Clickable(string name) => Find(name).GetComponent<Button>().interactable;
    protected static GamePlayButtons UI => Find("RCCCanvas").GetComponent<GamePlayButtons>();
    protected static GameStates States => Find("RCCCanvas").GetComponent<GameStates>();

    protected void ToLevelSelect(params string[] args)
    {
        Start(args);
        Run("wait 3", "click Play", "wait 0.02");
    }

    protected void ToLevel(int n)
    {
        PlayerPrefs.SetInt("opl", Math.Max(PlayerPrefs.GetInt("opl"), n - 1));
        ToLevelSelect();
        Run("click Level" + n, "wait 0.02");
    }
}
