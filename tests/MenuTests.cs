/*
 * Checks the splash delay, the main-menu buttons and level select from a fresh start, reading
 * scene names, button states, PlayerPrefs, printed output and Application.quit. Menu ads depend on
 * MainMenu.Counter, which the base class zeroes before each test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashLoadsTheMainMenuAfterThreeSeconds()
    {
        Start();
        // The splash switches to MainMenu at three seconds, so it still shows Splash at 2.9 s.
        Run("wait 2.9");
        Assert.Equal("Splash", Scene);
        Run("wait 0.1");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MainMenuOpensLevelSelectStoresAndQuits()
    {
        Start();
        Run("wait 3");
        // Rate Us and More Fun each print the store page they open.
        Assert.Contains("Opened https://play.google.com/store/apps/details?id=", Run("click RateUs"));
        Assert.Contains("Opened https://play.google.com/store/search?q=", Run("click MoreFun"));
        Assert.Contains("Unity Ads: an ad was shown", Run("click Play", "wait 0.02"));
        Assert.Equal("LevelsScene", Scene);
        // Escape in level select returns to the main menu, where both Exit and Escape set
        // Application.quit. The flag is cleared in between so that the second check means
        // something.
        Run("key Escape", "click Exit");
        Assert.True(Application.quit);
        Application.quit = false;
        Run("key Escape");
        Assert.True(Application.quit);
    }

    [Fact]
    public void MenuShowsUnityAdsThenAdMobThenNothing()
    {
        Start();
        Run("wait 3");
        // Play ads cycle with MainMenu.Counter: the first is Unity Ads, the second AdMob and the
        // third none. Escaping back from level select shows no ad.
        Assert.Contains("Unity Ads", Run("click Play", "wait 0.02", "key Escape"));
        Assert.Contains("AdMob: an interstitial was shown", Run("click Play", "wait 0.02", "key Escape"));
        string third = Run("click Play", "wait 0.02");
        Assert.DoesNotContain("Unity Ads", third);
        Assert.DoesNotContain("AdMob", third);
    }

    [Fact]
    public void LevelSelectOpensLevelsUpToOplPlusOne()
    {
        // With opl 2, levels up to 3 are open and Level4 shows its lock. Clicking a locked level
        // stays in LevelsScene, and Level3 is build index 3.
        PlayerPrefs.SetInt("opl", 2);
        ToLevelSelect();
        Assert.True(Clickable("Level3"));
        Assert.False(Find("Level3").transform.FindChild("Lock").GetComponent<Image>().enabled);
        Assert.False(Clickable("Level4"));
        Assert.True(Find("Level4").transform.FindChild("Lock").GetComponent<Image>().enabled);
        Run("click Level4", "wait 0.02");
        Assert.Equal("LevelsScene", Scene);
        Run("click Level3");
        Assert.True(Find("Loading").activeSelf);
        Run("wait 0.02");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal("Level3", Scene);
    }

    [Fact]
    public void LevelSelectBackShowsAnAdAndEscapeReturns()
    {
        ToLevelSelect();
        // Back prints an ad of its own, even though Play has just used the first Unity Ads slot.
        Assert.Contains("Unity Ads", Run("click Back", "wait 0.02"));
        Assert.Equal("MainMenu", Scene);
        Run("click Play", "wait 0.02", "key Escape");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void TenLevelSelectResetsTimeAndVolumeAndRWipesSavedInts()
    {
        PlayerPrefs.SetInt("opl", 1);
        // Started with "10", level select has no Level11. It sets time to 1 and the volume from
        // the saved sound level: 1 here for level 1, and 0 after sounds is set to 3.
        Start("10");
        Run("wait 3");
        Time.timeScale = AudioListener.volume = 0;
        Run("click Play", "wait 0.02");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Clickable("Level2"));
        Assert.False(Clickable("Level3"));
        Assert.Null(Find("Level11"));
        // R wipes every saved int, which locks Level2 again.
        Run("key R", "key Escape", "click Play", "wait 0.02");
        Assert.Empty(PlayerPrefs.ints);
        Assert.False(Clickable("Level2"));
        // ShowAds 1 suppresses the Back ad, and setting it to 0 brings the ad back.
        PlayerPrefs.SetInt("ShowAds", 1);
        Assert.DoesNotContain("Unity Ads", Run("click Back", "wait 0.02"));
        Assert.Equal("MainMenu", Scene);
        PlayerPrefs.SetInt("ShowAds", 0);
        Assert.Contains("Unity Ads", Run("click Play", "wait 0.02", "click Back"));
        GameManager.Instance.sounds = 3;
        PlayerPrefs.SetInt("opl", 10);
        Run("wait 0.02", "click Play", "wait 0.02");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Clickable("Level10"));
    }
}
