/*
 * Tests of the garage and Home menu scenes, run through the same shell: settings and control
 * schemes, sound, the exit and level pages, purchase flags, ad calls, and buying trucks. Ad and
 * platform calls are checked as lines in Host.Log, so a test records the log's count first and
 * searches only the lines added after it. Gold is read from the MyMoney pref, which these scenes
 * start at 500, as getGold 300 giving 800 shows.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Shorthand for reading a button's interactable state by object name.
    /// </summary>
    static Button Button(string name) { return Play.Obj(name).GetComponent<Button>(); }

    [Fact]
    public void SettingsSaveTheControlsAndPause()
    {
        Shell shell = Play.Load("garage");
        // Settings pause the game, and a second GarageToSettings keeps timeScale at 0.
        // SettingsToGarage resumes it and shows the garage again.
        shell.Run("send UIAnimation GarageToSettings");
        Assert.True(Play.On("SettingPanel"));
        Assert.Equal(0f, Time.timeScale);
        shell.Run("send UIAnimation GarageToSettings");
        Assert.Equal(0f, Time.timeScale);
        shell.Run("send UIAnimation SettingsToGarage");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Play.On("HomeGarage"));
        // The count taken first limits the Contains check to what the Escape press logged.
        int logged = Host.Log.Count;
        shell.Run("key Escape");
        Assert.Contains("Android com.bratelio.ozkcmn.MainActivity.ShowAd(exit)", Host.Log.Skip(logged));
        // Panel code 4 pauses the game and opens the pause panel.
        shell.Run("send PlayManager PanelSettings 4");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.On("PausePanel"));
    }

    [Fact]
    public void EachControlsCodeMarksItsLabel()
    {
        Shell shell = Play.Load("garage");
        string[] labels = { "方向盘", "虚拟按钮", "重力感应" };
        string[] marks = { "SteerOn", "TouchOn", "AccelerometerOn" };
        Text[] texts = Play.Obj("SettingPanel").GetComponentsInChildren<Text>();
        for (int code = 1; code <= 3; code++)
        {
            // Codes 13, 14 and 15 save ControlsSet 1, 2 and 3. The chosen label turns green and
            // the others white, and only the chosen mark shows.
            shell.Run("send PlayManager PanelSettings " + (12 + code));
            Assert.Equal(code, PlayerPrefs.GetInt("ControlsSet"));
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(i == code - 1 ? Color.green : Color.white, texts.Single(t => t.text == labels[i]).color);
                Assert.Equal(i == code - 1, Play.On(marks[i]));
            }
        }
        // Reloading the scene keeps scheme 3, so the accelerometer mark is active and the steering
        // mark is not.
        shell.Run("load garage");
        Assert.True(Play.Obj("AccelerometerOn").activeSelf);
        Assert.False(Play.Obj("SteerOn").activeSelf);
    }

    [Fact]
    public void SoundTogglesAndTheSlidersSetTheVolumes()
    {
        Shell shell = Play.Load("garage");
        // Sound toggles between off (pref 0, listener volume 0, SoundOff sprite) and on (pref 1,
        // volume 1).
        shell.Run("send UIAnimation SetSound");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundActive"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("SoundOff", Play.Obj("SoundImage").GetComponent<Image>().sprite.name);
        shell.Run("send UIAnimation SetSound");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundActive"));
        Assert.Equal(1f, AudioListener.volume);

        shell.Run("set EffectSlider Slider.value 0.25");
        shell.Run("set MusicSlider Slider.value 0.75");
        // By 0.6 s the effect slider's value has reached the horn source and the music slider's
        // value has reached the music source.
        shell.Run("run 0.6");
        Assert.Equal(0.25f, Play.Obj("Truck0Horn").GetComponent<AudioSource>().volume);
        Assert.Equal(0.75f, Play.Obj("Truck0Music").GetComponent<AudioSource>().volume);
        // PlayMusic toggles: the first call starts the music and the second stops it.
        shell.Run("send Truck0 PlayMusic");
        Assert.True(Play.Obj("Truck0Music").GetComponent<AudioSource>().isPlaying);
        shell.Run("send Truck0 PlayMusic");
        Assert.False(Play.Obj("Truck0Music").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SoundToggleWithNoSavedValueTurnsSoundOn()
    {
        Shell shell = Play.Load("garage");
        AudioListener.volume = 0f;
        // With the key removed, SetSound turns sound on, not off.
        Host.Prefs.Remove("SoundActive");
        UIAnimation.instance.SetSound();
        Assert.Equal(1, PlayerPrefs.GetInt("SoundActive"));
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void ExitMenuAsksForTheExitAdAndGoesBackOrQuits()
    {
        Shell shell = Play.Load("garage");
        int logged = Host.Log.Count;
        // Three Escape presses in a row log only one exit ad request.
        for (int frame = 0; frame < 3; frame++) shell.Run("key Escape");
        Assert.Single(Host.Log.Skip(logged), l => l == "Android com.bratelio.ozkcmn.MainActivity.ShowAd(exit)");
        shell.Run("send UIAnimation ExitOnButton");
        Assert.True(Play.On("ExitPanel"));
        RandomSelect exit = Play.Obj("ExitPanel").GetComponent<RandomSelect>();
        // The exit panel shows the image at its random index num, and Logo1 shows only when that
        // index is 2.
        Assert.Same(exit.ExitAdImage[exit.num], exit.ExitAd.sprite);
        Assert.Equal(exit.num == 2, Play.On("Logo1"));
        shell.Run("send PlayManager ExitToGame");
        Assert.False(Play.On("ExitPanel"));
        Assert.True(Play.On("HomeGarage"));
        shell.Run("send PlayManager QuitGame");
        // QuitGame sets ChartBoostOn to 1 and then quits.
        Assert.Equal(1, PlayerPrefs.GetInt("ChartBoostOn"));
        Assert.True(Play.Logged("Application.Quit"));
    }

    [Fact]
    public void ExitScreenCanShowEveryImage()
    {
        Shell shell = Play.Load("garage");
        var seen = new HashSet<int>();
        // Sixty draws are made. If the three images were equally likely, the odds of missing one
        // would be about 3 × (2/3)^60, roughly 8 in 100 billion.
        for (int i = 0; i < 60; i++)
        {
            shell.Run("send UIAnimation ExitOnButton");
            seen.Add(Play.Obj("ExitPanel").GetComponent<RandomSelect>().num);
            shell.Run("send PlayManager ExitToGame");
        }
        Assert.Equal(new[] { 0, 1, 2 }, seen.OrderBy(n => n));
    }

    [Fact]
    public void ChosenCityLoadsThroughTheProgressScreen()
    {
        Shell shell = Play.Load("garage");
        shell.Run("send UIAnimation GarageToMode");
        Assert.Equal("选择模式", Play.Text("ModePanelText0"));
        shell.Run("send UIAnimation ModeToMap");
        Assert.Equal("里加,拉脱维亚", Play.Text("CityMapPanelText0"));
        // Map point 0 is saved as MapSelected before the city loads.
        shell.Run("send MapSelection SelectPoint 0");
        Assert.Equal(0, PlayerPrefs.GetInt("MapSelected"));
        shell.Run("send PlayManager SceneThree");
        Assert.True(Play.On("LoadingScreen"));
        var shown = new List<string>();
        // Frames of about 1/60 s run until the scene swaps, collecting the progress text each
        // frame. The text passes 30% and ends at 99%.
        while (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "garage")
        {
            shown.Add(Play.Text("ProgressText"));
            shell.Run("run 0.0167");
        }
        Assert.Equal("PlayOne", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Contains("30%", shown);
        Assert.Equal("99%", shown.Last());
        shell.Run("run 0.1");
        // A tenth of a second after the swap, the truck stands at (2000, 0, 0).
        Assert.Equal(new Vector3(2000, 0, 0).ToString(), Play.Obj("Truck0").transform.position.ToString());
    }

    [Fact]
    public void LevelPageUnlocksUpToTheSavedLevelAndLoadsTheChosenOne()
    {
        Shell shell = Play.Load("garage");
        // UnlockNum 2 leaves level 2 open and level 3 locked with its lock showing. UnlockAllLevel
        // together with UnlockLevel opens level 19 as well.
        PlayerPrefs.SetInt("UnlockNum", 2);
        shell.Run("send UIAnimation LevelPageOpen true");
        Assert.True(Play.On("LevelPanel"));
        Assert.True(Button("Level2").interactable);
        Assert.False(Play.On("LevelLock2"));
        Assert.False(Button("Level3").interactable);
        Assert.True(Play.On("LevelLock3"));
        PlayerPrefs.SetInt("UnlockAllLevel", 1);
        shell.Run("send UIAnimation UnlockLevel");
        Assert.True(Button("Level19").interactable);

        // Level 4 is saved unchanged, shown one-based as 5, and PlayTwo loads 0.2 s later.
        shell.Run("send UIAnimation SetOffRaodLevel 4");
        Assert.Equal(4, PlayerPrefs.GetInt("Levelnum"));
        Assert.Equal("关卡 5", Play.Text("LoadLevelText"));
        shell.Run("run 0.2");
        Assert.Equal("PlayTwo", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PurchaseFlagsDisableTheirButtons()
    {
        // Lists which PurchaseButton indexes each flag disables. Every index not listed must stay
        // pressable.
        var covers = new Dictionary<string, int[]>
        {
            ["AdRemove"] = new[] { 4 }, ["getall"] = new[] { 0, 1, 2, 3, 4, 5 }, ["3in1"] = new[] { 1, 2, 4 },
            ["2in1"] = new[] { 2 }, ["twoex"] = new[] { 3 }, ["adoff"] = new[] { 4 }, ["twoexadoff"] = new[] { 3, 4, 5 },
        };
        foreach (var flag in covers)
        {
            Shell shell = Play.Load("garage");
            PlayerPrefs.SetInt(flag.Key, 1);
            shell.Run("send PlayManager SpacialPurchaseCheck");
            for (int i = 0; i < 6; i++)
                Assert.Equal(!flag.Value.Contains(i), Button("PurchaseButton" + i).interactable);
        }
    }

    [Fact]
    public void ShowroomHidesTheUnlockButtonsThatAreBought()
    {
        Shell shell = Play.Load("Home");
        // The Home scene starts with the unlock-trucks button showing. The bought flags hide both
        // unlock buttons.
        Assert.True(Play.On("UnlockTrucksButton"));
        PlayerPrefs.SetInt("UnlockAllTruck", 1);
        PlayerPrefs.SetInt("unlockAllJobs", 1);
        PlayerPrefs.SetInt("UnlockAllLevel", 1);
        shell.Run("send PlayManager SpacialPurchaseCheck");
        Assert.False(Play.On("UnlockTrucksButton"));
        Assert.False(Play.On("UnlockJobsButton"));
        // SuccessPromtCall toggles the success prompt, and IAPDone disables purchase button 0.
        shell.Run("send PlayManager SuccessPromtCall");
        Assert.True(Play.On("IAPSuccesPrompt0"));
        shell.Run("send PlayManager SuccessPromtCall");
        Assert.False(Play.On("IAPSuccesPrompt0"));
        shell.Run("send UIAnimation IAPDone");
        Assert.False(Button("PurchaseButton0").interactable);
    }

    [Fact]
    public void ChartboostShowsAnInterstitialUnlessAdsAreRemoved()
    {
        Shell shell = Play.Load("garage");
        PlayerPrefs.SetInt("ChartBoostOn", 1);
        // Loading with ChartBoostOn set to 1 resets it to 0.
        shell.Run("load garage");
        Assert.Equal(0, PlayerPrefs.GetInt("ChartBoostOn"));
        int logged = Host.Log.Count;
        // CheckChartBoost logs the Default interstitial. After a fresh load with AdRemove or adoff
        // set, it logs none.
        shell.Run("send ChartBoost CheckChartBoost");
        Assert.Contains("Chartboost interstitial at Default", Host.Log.Skip(logged));
        foreach (string key in new[] { "AdRemove", "adoff" })
        {
            shell.Run("load garage");
            PlayerPrefs.SetInt(key, 1);
            logged = Host.Log.Count;
            shell.Run("send ChartBoost CheckChartBoost");
            Assert.DoesNotContain("Chartboost interstitial at Default", Host.Log.Skip(logged));
        }
    }

    [Fact]
    public void ChartboostRetryShowsOnEverySecondCall()
    {
        Shell shell = Play.Load("garage");
        var shownOn = new List<int>();
        // Across five retries, the interstitial shows on calls 3 and 5 only.
        for (int call = 1; call <= 5; call++)
        {
            int logged = Host.Log.Count;
            shell.Run("send ChartBoost RetryChartBoost");
            if (Host.Log.Skip(logged).Contains("Chartboost interstitial at Default")) shownOn.Add(call);
        }
        Assert.Equal(new[] { 3, 5 }, shownOn);
    }

    [Fact]
    public void AdMobCallsTheInterstitialForEachPlace()
    {
        Shell shell = Play.Load("garage");
        // AdMob place 1 logs the play interstitial and place 3 logs the exit interstitial.
        shell.Run("send AdMob AdMobCall 1");
        shell.Run("send AdMob AdMobCall 3");
        Assert.True(Play.Logged("AdMob interstitial: play"));
        Assert.True(Play.Logged("AdMob interstitial: exit"));
    }

    [Fact]
    public void RewardedAdsGrantGoldAndASkippedOneNothing()
    {
        Shell shell = Play.Load("garage");
        // Reward 0 raises MyMoney from 500 to 700. Button index 1 with FreeCashMenu adds 500 more,
        // shown as 1200.
        Play.Reward(shell, 0);
        Assert.Equal(700, PlayerPrefs.GetInt("MyMoney"));
        shell.Run("send UnityAds buttonIndexShow 1");
        shell.Run("send UnityAds FreeCashMenu");
        Assert.Equal("1200", Play.Text("GoldText"));
        // A skipped ad pays nothing, and with NoAds set FreeCashMenu pays nothing either.
        Advertisement.result = ShowResult.Skipped;
        shell.Run("send UnityAds ShowRewardedAd");
        Assert.Equal(1200, PlayerPrefs.GetInt("MyMoney"));
        Advertisement.result = ShowResult.Finished;
        PlayerPrefs.SetInt("NoAds", 1);
        shell.Run("send UnityAds FreeCashMenu");
        Assert.Equal(1200, PlayerPrefs.GetInt("MyMoney"));
    }

    [Fact]
    public void AndroidSideTurnsAdsOnAndGivesGold()
    {
        Shell shell = Play.Load("garage");
        shell.Run("send PlayManager setAdShow show");
        Assert.True(PlayManager.ifAdShow);
        // getGold adds 300 and updates the gold text. A value that is not a number, such as abc,
        // leaves the money unchanged.
        shell.Run("send PlayManager getGold 300");
        Assert.Equal(800, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal("800", Play.Text("GoldText"));
        shell.Run("send PlayManager getGold abc");
        Assert.Equal(800, PlayerPrefs.GetInt("MyMoney"));
        shell.Run("send PlayManager setAdShow hide");
        Assert.False(PlayManager.ifAdShow);
        // ResetSaveData removes the MyMoney key entirely.
        shell.Run("send PlayManager ResetSaveData");
        Assert.False(PlayerPrefs.HasKey("MyMoney"));
    }

    [Fact]
    public void CrashCheckReachesTheCrashReports()
    {
        Shell shell = Play.Load("garage");
        shell.Run("send ExitPanel CheckCrash");
        Assert.True(Play.Logged("Crashlytics: crash reported"));
    }

    [Fact]
    public void TruckPricesAreSavedUnderTheirKeys()
    {
        Play.Load("Home");
        // Prices are saved per key, and Truck4 costs 0.
        string[] keys = { "Truck4", "Truck3", "Truck0", "Truck1", "Truck2", "Truck5", "Truck6" };
        int[] prices = { 0, 3000, 6000, 9000, 12000, 15000, 20000 };
        for (int i = 0; i < 7; i++) Assert.Equal(prices[i], PlayerPrefs.GetInt(keys[i]));
    }

    [Fact]
    public void BuyingATruckTakesItsPriceAndAllowsDriving()
    {
        Shell shell = Play.Load("Home");
        // TruckNext selects the truck priced 3000 under Truck3. With only 500, buying opens the
        // no-coin prompt and Drive stays disabled.
        shell.Run("send PlayManager TruckNext");
        shell.Run("send PlayManager BuyTruck");
        Assert.True(Play.On("NoCoinPromptPanel"));
        Assert.Equal("您的金币不足", Play.Text("NoCoinPromptPanelText0"));
        Assert.False(Button("DriveButton").interactable);
        shell.Run("send PlayManager getGold 3000");
        // With 3500, the purchase leaves 500, sets Truck3 to 0 and enables Drive.
        shell.Run("send PlayManager BuyTruck");
        Assert.Equal(500, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal(0, PlayerPrefs.GetInt("Truck3"));
        Assert.True(Button("DriveButton").interactable);
    }

    [Fact]
    public void BuyingShortOfGoldWithAdsOnAsksForTheAd()
    {
        Shell shell = Play.Load("Home");
        // With ads on, buying while short of gold asks for an AdCoin ad instead of opening the
        // no-coin prompt.
        shell.Run("send PlayManager setAdShow show");
        shell.Run("send PlayManager TruckPrev");
        int logged = Host.Log.Count;
        shell.Run("send PlayManager BuyTruck");
        Assert.Contains("Android com.bratelio.ozkcmn.MainActivity.ShowAd(AdCoin)", Host.Log.Skip(logged));
        Assert.False(Play.On("NoCoinPromptPanel"));
    }

    [Fact]
    public void DriveLoadsTheCityWithTheChosenTruck()
    {
        Shell shell = Play.Load("Home");
        // TruckPrev from the first truck selects truck 6, and that is the truck active in PlayOne.
        shell.Run("send PlayManager TruckPrev");
        Assert.Equal(6, PlayerPrefs.GetInt("ThisTruck"));
        shell.Run("send PlayManager SceneThree");
        shell.Run("run 0.2");
        Assert.Equal("PlayOne", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(Play.On("Truck6"));
        Assert.False(Play.On("Truck0"));
    }
}
