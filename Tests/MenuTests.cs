/*
 * Tests scene 0's menu through clicks and calls. The checks read PlayerPrefs, audio, time scale,
 * and the lines the host prints for ads, links and quit.
 */
using UnityEngine;
using Xunit;

// Scene 0: first launch, sound, links, play, the reward ad and the race values.
public class MenuTests : GameTest
{
    [Fact]
    public void FirstLaunchShowsThePanelUntilOkIsSaved()
    {
        Run("load 0");
        Assert.True(Shown("FirstRunPanel"));
        Assert.False(Shown("Bikes"));

        // okButton saves mykey as 0; the default of 1 in GetInt makes the check fail if nothing
        // was saved. On reload the panel is hidden and Bikes is shown.
        Run("call ButtonScript.okButton", "load 0");
        Assert.Equal(0, PlayerPrefs.GetInt("mykey", 1));
        Assert.False(Shown("FirstRunPanel"));
        Assert.True(Shown("Bikes"));
    }

    [Fact]
    public void SoundButtonsMuteAndUnmuteAndTheSavedValueIsApplied()
    {
        Run("load 0");
        // SoundOn mutes and saves Sound 0. Volume is then set to 1 and the reload brings it back
        // to 0, which shows the saved value is applied on start.
        Assert.Contains("ad: interstitial", Run("click SoundOn"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));

        AudioListener.volume = 1;
        Run("load 0");
        Assert.Equal(0, AudioListener.volume);

        Assert.Contains("ad: interstitial", Run("click SoundOff"));
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
    }

    [Fact]
    public void MenuLinksOpenTheirAddressesShareAndExitDoNothingYesQuits()
    {
        Run("load 0");
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.moto.rider", Run("click Rate"));
        Assert.Contains("open https://play.google.com/store/apps/developer?id=Example+Studio", Run("click More"));
        Assert.Contains("open http://examplestudio.example/2018/08/example-studio.html", Run("click Privacy"));
        // Share, Exit and one frame print nothing. Yes prints quit and sets the host's quit flag.
        Assert.Equal("", Run("click Share", "click Exit", "frames 1"));
        Assert.Contains("quit", Run("click Yes"));
        Assert.True(EngineHost.quit);
    }

    [Fact]
    public void PlayLoadsSceneOneAtFullSpeed()
    {
        // Time scale starts at 0 so that Play can be seen restoring 1.
        Time.timeScale = 0;
        Run("load 0", "click Play", "frames 1");
        Assert.Equal(1, EngineHost.scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RewardAdAddsCashOnlyWhenOneIsWatched()
    {
        PlayerPrefs.SetInt("Cash", 1200);
        // A watched ad adds 500: 1200 + 500 = 1700, both saved and shown.
        Run("load 0", "click ViewAdd");
        Assert.Equal(1700, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("1700", TextOf("Cash"));

        // With no rewarded ad ready, the body text reports it and cash stays at 1700.
        Find("Ads").GetComponent<AdController>().rewardedAdReady = false;
        Run("click ViewAdd");
        Assert.Equal("No Ad Found.", TextOf("Body"));
        Assert.Equal(1700, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void GlobalVariableStartResetsTheRaceValuesButNotPathIndex()
    {
        // All flags are set and carType is given a nonzero value before the load, so the reset can
        // be seen; pathIndex is expected to keep its 5.
        GlobalVariable.showAd = GlobalVariable.isBoast = GlobalVariable.isLevelFailed = true;
        GlobalVariable.carType = 3;
        GlobalVariable.pathIndex = 5;
        Run("load 0");
        Assert.False(GlobalVariable.showAd || GlobalVariable.isBoast || GlobalVariable.isLevelFailed);
        Assert.Equal(0, GlobalVariable.carType);
        Assert.Equal(5, GlobalVariable.pathIndex);
    }
}
