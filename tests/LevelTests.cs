/*
 * Drives levels through the player's own path from level select, then checks the timer, pause,
 * sound, controls, checkpoints, completion, failure and traffic through scene objects, PlayerPrefs
 * and printed output. Each test starts from the base class's fresh state, so the static ad
 * counters begin at zero and the first pause or end-panel ad is Unity Ads. Pressing L three times
 * and then waiting just over four seconds is the shortcut these tests use to finish a level.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelStartShowsIntroAndCarAndKeepsTheSavedSoundLevel()
    {
        // Saved sound level 3 is the muted one, so entering the level sets the volume to 0 and
        // greys out SoundOff while SoundSlow stays clickable.
        GameManager.Instance.sounds = 3;
        ToLevel(1);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find("PopUp").activeSelf);
        GameObject car = Find("Car1");
        Assert.True(car.activeSelf);
        Assert.Same(car.transform, Find("RCCMainCamera").GetComponent<RCCCarCamera>().playerCar);
        Assert.Same(car.transform, Find("Map").GetComponent<MapCanvasController>().playerTransform);
        Assert.Equal(0, AudioListener.volume);
        Assert.False(UI.SoundOff.interactable);
        Assert.True(UI.SoundSlow.interactable);
    }

    [Fact]
    public void IntroOkStartsTheCountdown()
    {
        ToLevel(1);
        Run("click OK2", "wait 1");
        // The clock starts at two minutes and drops the fraction. After 1 s it reads 01:59. After
        // 65.5 s in all (1 + 64.5), 54.5 s are left, which shows as 00:54.
        Assert.Equal("01:59", UI.GetComponent<timerscript>().timetext.text);
        Run("click OK", "wait 64.5");
        Assert.False(UI.PopUp.activeSelf);
        Assert.Equal("00:54", UI.GetComponent<timerscript>().timetext.text);
    }

    [Fact]
    public void TimeRunningOutFailsTheLevel()
    {
        ToLevel(1);
        // The two-minute limit plus 0.1 s runs the clock out, and failing freezes time and mutes
        // the audio.
        Run("click OK", "wait 120.1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(States.LevelFailPanel.activeSelf);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("00:00", UI.GetComponent<timerscript>().timetext.text);
    }

    [Fact]
    public void PauseStopsTimeAndStepsTheGameplayAds()
    {
        ToLevel(1);
        // Pause ads follow GamePlayButtons.Counter: the first pause prints Unity Ads, the second
        // AdMob, and the third none.
        Assert.Contains("Unity Ads", Run("click Pause"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("PausePanel").activeSelf);
        Assert.Equal(0, AudioListener.volume);
        Run("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(UI.PausePanel.activeSelf);
        Assert.Equal(1, AudioListener.volume);
        Assert.Contains("AdMob", Run("click Pause", "click Resume"));
        Assert.DoesNotContain("Ad", Run("click Pause"));
        // Resume brings back the volume of the chosen sound level, so after SoundSlow it returns
        // at 0.5 rather than 1.
        Run("click Resume", "click Sounds", "click SoundSlow", "click BackSounds", "click Pause", "click Resume");
        Assert.Equal(0.5f, AudioListener.volume);
    }

    [Fact]
    public void NextReplayAndMainMenuLeaveTheLevel()
    {
        ToLevel(1);
        // Three L presses reach the final destination, and the complete panel follows about four
        // seconds later. Next prints the first ad and shows Loading until the 0.02 s wait switches
        // the scene.
        Run("key L", "key L", "key L", "wait 4.1");
        Assert.Contains("Unity Ads", Run("click Next"));
        Assert.True(Find("Loading").activeSelf);
        Run("wait 0.02", "click Level1", "wait 0.02", "key L", "key L", "key L", "wait 4.1");
        // This second end-panel choice gets AdMob, because the counter carries on across scenes.
        Assert.Contains("AdMob", Run("click MainMenu"));
        Assert.True(Find("Loading").activeSelf);
        Run("wait 0.02");
        Assert.Equal("MainMenu", Scene);
        // Replay from the pause menu goes back to LevelsScene rather than reloading the level.
        Run("click Play", "wait 0.02", "click Level1", "wait 0.02", "click Pause", "click Replay");
        Assert.True(Find("Loading").activeSelf);
        Run("wait 0.02");
        Assert.Equal("LevelsScene", Scene);
    }

    [Fact]
    public void SoundPanelSetsTheVolumeAndItsButtons()
    {
        ToLevel(1);
        // Opening the sound panel stops time. Each choice plays the button sound, stores a level
        // in GameManager.Instance.sounds and greys out the chosen button: SoundOff stores 3 with
        // volume 0, SoundSlow 2 with 0.5, and SoundFull 1 with 1.
        Run("click Sounds");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Sound sound played", Run("click SoundOff"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(3, GameManager.Instance.sounds);
        Assert.False(UI.SoundOff.interactable);
        Run("click SoundSlow");
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(2, GameManager.Instance.sounds);
        Assert.True(UI.SoundOff.interactable);
        Assert.False(UI.SoundSlow.interactable);
        Run("click SoundFull", "click BackSounds");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, GameManager.Instance.sounds);
        Assert.False(UI.SoundFull.interactable);
        Assert.False(UI.SoundsPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Outside the panel, keys M, H and P set mute, half and full volume, and P also stores
        // level 1.
        Run("key M");
        Assert.Equal(0, AudioListener.volume);
        Run("key H");
        Assert.Equal(0.5f, AudioListener.volume);
        Run("key P");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, GameManager.Instance.sounds);
    }

    [Fact]
    public void ControlPanelSetsTheSteeringMode()
    {
        ToLevel(1);
        // Opening the control panel stops time and turns off the GamePlay audio source, and
        // BackControl restores both.
        Run("click Control");
        Assert.False(Find("GamePlay").GetComponent<AudioSource>().enabled);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Sound sound played", Run("click Steering"));
        Assert.True(UI.carScript.steeringWheelControl);
        Assert.False(UI.carScript.useAccelerometerForSteer);
        Run("click Tilt");
        Assert.False(UI.carScript.steeringWheelControl);
        Assert.True(UI.carScript.useAccelerometerForSteer);
        // LftRigjtBtns clears both the steering-wheel and the tilt flag.
        Run("click LftRigjtBtns", "click BackControl");
        Assert.False(UI.carScript.steeringWheelControl || UI.carScript.useAccelerometerForSteer);
        Assert.True(Find("GamePlay").GetComponent<AudioSource>().enabled);
        Assert.False(UI.ControlPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CheckpointsPayAndActivateTheNext()
    {
        ToLevel(1);
        // GameObject.Find skips inactive objects, so null here means the second destination starts
        // inactive.
        Assert.Null(Find("Dest2"));
        // Driving onto the first destination pays 10 coins, hides it, removes its MapMarker and
        // activates the next. Key L makes the same step without paying.
        Run("move Car1 0 1 20", "wait 0.1");
        Assert.Equal(10, PlayerPrefs.GetInt("TotalCoins"));
        GameObject[] route = Find("Car1").GetComponent<TestLoopLogicSript>().Destinations;
        Assert.Null(route[0].GetComponent<MapMarker>());
        Assert.False(route[0].activeSelf);
        Assert.True(route[1].activeSelf);
        Run("key L");
        Assert.False(route[1].activeSelf);
        Assert.True(route[2].activeSelf);
    }

    [Fact]
    public void FinalDestinationHoldsTheCarAndStopsTheTimer()
    {
        ToLevel(1);
        // After two skips only the final destination is left, and reaching it pays 10 coins. About
        // a second later the car is held kinematic, the timer stops and FinalDest is gone. The
        // complete panel appears two seconds after that.
        Run("click OK", "key L", "key L", "move Car1 0 1 60");
        Assert.Equal(10, PlayerPrefs.GetInt("TotalCoins"));
        Run("wait 1.1");
        Assert.True(Find("Car1").GetComponent<Rigidbody>().isKinematic);
        Assert.False(UI.GetComponent<timerscript>().enabled);
        Assert.Null(Find("FinalDest"));
        Run("wait 2");
        Assert.True(States.LevelCompPanel.activeSelf);
    }

    [Fact]
    public void LevelCompleteStopsTimeAndOpensTheNextLevel()
    {
        ToLevel(1);
        // The complete panel lands between 3.9 and 4.1 s after the third skip. Finishing level 1
        // raises opl to 1, which unlocks Level2.
        Run("key L", "key L", "key L", "wait 3.9");
        Assert.Equal(1, Time.timeScale);
        Run("wait 0.2");
        Assert.Equal(0, Time.timeScale);
        Assert.True(States.LevelCompPanel.activeSelf);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("opl"));
        Run("click Next", "wait 0.02");
        Assert.True(Clickable("Level2"));
    }

    [Fact]
    public void OplIsOnlyRaisedAndLevel20NeverWritesIt()
    {
        // opl 5 stays 5 after level 3 is finished, because it is only raised. ToLevel(20) then
        // sets opl to max(5, 19) = 19, and finishing level 20 leaves it at 19.
        PlayerPrefs.SetInt("opl", 5);
        ToLevel(3);
        Run("key L", "key L", "key L", "wait 4.1");
        Assert.Equal(5, PlayerPrefs.GetInt("opl"));
        ToLevel(20);
        Run("key L", "key L", "key L", "wait 4.1");
        Assert.True(States.LevelCompPanel.activeSelf);
        Assert.Equal(19, PlayerPrefs.GetInt("opl"));
    }

    [Fact]
    public void HittingAHurdlePlaysTheCrashSound()
    {
        ToLevel(1);
        // A hurdle stands 10 units behind the start point.
        Assert.Contains("Crash sound played", Run("move Car1 0 1 -10"));
    }

    [Fact]
    public void StoppingPointCompletesAndWaterFails()
    {
        ToLevel(1);
        // Driving to the stopping point at x 20 removes the Cylinder, and the level completes
        // about two seconds later.
        Run("move Car1 20 1 0");
        Assert.Null(Find("Cylinder"));
        Run("wait 2.1");
        Assert.True(States.LevelCompPanel.activeSelf);
        ToLevel(1);
        // The water at x -20 plays its sound at once, but the level only fails between 0.9 and 1.1
        // s later.
        Assert.Contains("Water sound played", Run("move Car1 -20 0.5 0", "wait 0.9"));
        Assert.False(States.LevelFailPanel.activeSelf);
        Run("wait 0.2");
        Assert.True(States.LevelFailPanel.activeSelf);
    }

    [Fact]
    public void PassengerFallingOnTheGroundFailsTheLevel()
    {
        ToLevel(1);
        // A passenger placed at ground height plays Die, and the fail panel follows after the same
        // 0.9 to 1.1 s delay as with water.
        Assert.Contains("Passenger plays Die", Run("move Passenger 10 0 10", "wait 0.9"));
        Assert.False(States.LevelFailPanel.activeSelf);
        Run("wait 0.2");
        Assert.True(States.LevelFailPanel.activeSelf);
    }

    [Fact]
    public void TrafficLoopsItsWaypointsAndStopsForWhatIsInFront()
    {
        ToLevel(1);
        Transform traffic = Find("TrafficCar").transform, tyre = Find("TyreFront").transform;
        Quaternion turned = tyre.localRotation;
        // Assert.Equal with precision 0 compares whole units. The traffic car is at x 45 after
        // half a second with its front tyre turning. An obstacle at (48.5, 1, -40), whether the
        // car or the passenger, holds it there and disables RotateTyre.
        Run("wait 0.5");
        Assert.Equal(45, traffic.position.x, 0);
        Assert.NotEqual(turned, tyre.localRotation);
        Run("move Car1 48.5 1 -40", "wait 1");
        Assert.Equal(45, traffic.position.x, 0);
        Assert.False(tyre.GetComponent<RotateTyre>().enabled);
        Run("move Car1 0 1 0", "move Passenger 48.5 1 -40", "wait 1");
        Assert.Equal(45, traffic.position.x, 0);
        // Lifting the passenger to y 3 clears the road without putting it on the ground. The
        // traffic car then covers 10 units in a second and reaches x 55.
        Run("move Passenger 10 3 10", "wait 1");
        Assert.True(tyre.GetComponent<RotateTyre>().enabled);
        Assert.Equal(55, traffic.position.x, 0);
        bool lapped = false;
        // Up to 100 steps of 0.1 s give the traffic car ten seconds to come within 3 units of (40,
        // 1, -40). A second later it is past x 45 again, so the waypoints loop.
        for (int i = 0; i < 100 && !lapped; i++)
        {
            Run("wait 0.1");
            lapped = Vector3.Distance(traffic.position, new Vector3(40, 1, -40)) < 3;
        }
        Assert.True(lapped);
        Run("wait 1");
        Assert.True(traffic.position.x > 45);
    }

    [Fact]
    public void EnvironmentIsClonedAtTheSpawnPoint()
    {
        ToLevel(1);
        // The environment is cloned at EnvironmentSpawn's position and rotation, with Terrain and
        // road as direct children of the clone.
        Transform env = Find("Environment(Clone)").transform, spawn = Find("EnvironmentSpawn").transform;
        Assert.Equal(spawn.position, env.position);
        Assert.Equal(spawn.rotation, env.rotation);
        Assert.Same(env, Find("Terrain").transform.parent);
        Assert.Same(env, Find("road").transform.parent);
    }
}
