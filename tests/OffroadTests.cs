/*
 * Drives the off-road scene through a Shell and checks completion pay, time bonus, level changes,
 * failure pages, fuel, free mode, horn and rewarded ads. Each test resets saved preferences
 * through Play.Load, stores a level number and an optional free-mode flag, loads PlayTwo and
 * advances 0.1 seconds so the level's start logic has run. Tests then send messages to
 * OffroadManager, UIAnimation, FuelSystem, PlayManager and UnityAds, move or collide objects, and
 * advance time. Afterwards they check panels, texts, Time.timeScale and PlayerPrefs. The tests
 * share singletons and PlayerPrefs, so they rely on the assembly-wide setting in Play.cs that runs
 * them one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OffroadTests
{
    static PlayManager Pm { get { return PlayManager.instance; } }
    static OffroadManager Off { get { return OffroadManager.Instance; } }

    /// <summary>
    /// The preferences must be written after Play.Load, because Load deletes every saved key, and
    /// before PlayTwo loads, because the scene reads them at start. The garage shell is dropped;
    /// the returned shell is the one that loaded PlayTwo.
    /// </summary>
    static Shell Level(int level, bool freeMode = false)
    {
        Play.Load("garage");
        PlayerPrefs.SetInt("Levelnum", level);
        if (freeMode) PlayerPrefs.SetInt("IsFreeMode", 1);
        var shell = new Shell();
        shell.Run("load PlayTwo");
        shell.Run("run 0.1");
        return shell;
    }

    [Fact]
    public void LevelCompletePaysCashAndTimeBonus()
    {
        Shell shell = Level(2);
        // Level 2 starts with a 240-second clock, and the 0.1 seconds already run leave it just
        // under that.
        Assert.InRange(TImerScript.instance.minutes * 60 + TImerScript.instance.seconds, 239.8f, 240f);
        // With 59.9 more seconds, about 60 of the 240 are used and three quarters remain. So 500 ×
        // 0.75 gives the expected 375 bonus, and 700 cash plus 375 gives 1075.
        shell.Run("run 59.9");
        Play.Park(shell, "DropObject(Clone)", "Truck0(Clone)");
        // Finishing the level pauses the game, pays the total onto the 500 starting gold, unlocks
        // level 3 and hides the level's objects.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.On("LevelCompletePanel"));
        Assert.Equal("700", Play.Text("CashText"));
        Assert.Equal("3 km", Play.Text("LevelDistanceText"));
        Assert.Equal("375", Play.Text("TimeBonusText"));
        Assert.Equal("1075", Play.Text("TotalCashText"));
        Assert.Equal(500 + 1075, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockNum"));
        Assert.False(Play.On("Level2Objects"));
    }

    [Fact]
    public void DoubleExpDoublesTheLevelCash()
    {
        Shell shell = Level(0);
        // The flag is set after loading, so it is read when the level completes rather than at
        // start. The cash line then shows the multiplier and the total doubles.
        PlayerPrefs.SetInt("twoex", 2);
        Play.Park(shell, "DropObject(Clone)", "Truck0(Clone)");
        Assert.Equal(2000f, Off.TotalCash);
        Assert.Equal("500 X 2", Play.Text("CashText"));
        Assert.Equal(500 + 2000, PlayerPrefs.GetInt("MyMoney"));
    }

    [Fact]
    public void TimeBonusIsTheShareLeftAndNothingForAnOverrun()
    {
        Level(0);
        // Each pair is the time taken and the expected bonus. 0 seconds gives the full 500 and 90
        // gives half of it, 250. 270, past the limit, gives 0 rather than a negative bonus.
        foreach (var (taken, bonus) in new[] { (90f, 250f), (270f, 0f), (0f, 500f) })
        {
            // Writing the time taken directly and then calling TimeBonusGet tests the bonus sum on
            // its own, apart from the running timer and the finish zone.
            TImerScript.instance._thetimetaken = taken;
            Off.TimeBonusGet();
            Assert.Equal(bonus, Off.TimeBonus);
        }
    }

    [Fact]
    public void NextLevelAndRetries()
    {
        Shell shell = Level(0);
        Play.Park(shell, "DropObject(Clone)", "Truck0(Clone)");
        shell.Run("send OffroadManager NextLevel");
        // NextLevel needs a short run to reload the scene. It raises the saved level, brings
        // timeScale back to 1 and shows the next level's objects.
        shell.Run("run 0.2");
        Assert.Equal(1, PlayerPrefs.GetInt("Levelnum"));
        Assert.Equal(1, Off.CurrentLevel);
        Assert.True(Play.On("Level1Objects"));
        Assert.Equal(1f, Time.timeScale);
        shell.Run("move LastPoint 1000 0 120");
        // RetryLevel with true returns the truck to LastPoint. Without the argument it returns the
        // truck to the level's start, which for level 1 is x 1000, z 0.
        shell.Run("send OffroadManager RetryLevel true");
        Assert.Equal(new Vector3(1000, 0, 120).ToString(), Play.Obj("Truck0(Clone)").transform.position.ToString());
        shell.Run("send OffroadManager RetryLevel");
        Assert.Equal(new Vector3(1000, 0, 0).ToString(), Play.Obj("Truck0(Clone)").transform.position.ToString());
        // RetryLevelLoad reloads the same level, so CurrentLevel stays at 1 after the run.
        shell.Run("send OffroadManager RetryLevelLoad");
        shell.Run("run 0.2");
        Assert.Equal(1, Off.CurrentLevel);
        shell.Run("send OffroadManager CompleteToContinue");
        Assert.False(Play.On("LevelCompletePanel"));
    }

    [Fact]
    public void FailurePagesGoFromTheFirstStepToTheSecond()
    {
        Shell shell = Level(1);
        shell.Run("move LastPoint 1000 0 50");
        // Opening a failure page pauses the game and shows Step1 the first time. Its ad button
        // stays hidden while ads are switched off.
        shell.Run("send UIAnimation FallPageOpen true");
        Assert.True(Play.On("FallPanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.On("Step1"));
        Assert.False(Play.On("FallPanelButton2"));
        // Only log lines written after this count are searched, so earlier output cannot affect
        // the show_fail check.
        int logged = Host.Log.Count;
        // A revive message is a page key and a flag separated by one comma. Flag 1 closes the
        // page, resumes time and puts the truck at LastPoint, and it does so without showing a
        // page ad.
        shell.Run("send UIAnimation adReviveCall s_ad_fall,1");
        Assert.False(Play.On("FallPanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new Vector3(1000, 0, 50).ToString(), Play.Obj("Truck0(Clone)").transform.position.ToString());
        Assert.True(Play.On("Step1"));
        Assert.DoesNotContain(Host.Log.Skip(logged), l => l.EndsWith("ShowPageAd(show_fail)"));
        // Opening the same page a second time moves it to Step2.
        shell.Run("send UIAnimation FallPageOpen true");
        Assert.True(Play.On("Step2"));
        Assert.False(Play.On("Step1"));

        shell.Run("send PlayManager setAdShow show");
        // The worker page keeps its own count: its first opening shows Step1 even though the fall
        // page was opened twice. Turning ads on shows the page's second button and its text.
        shell.Run("send UIAnimation WorkerPageOpen true");
        Assert.Equal("免费复活", Play.Text("WorkerPanelText1"));
        Assert.True(Play.On("WorkerPanelButton2"));
        Assert.True(Play.On("Step1"));
        shell.Run("send UIAnimation WorkerPageOpen false");
        Assert.True(Play.On("Step1"));
        shell.Run("send UIAnimation WorkerPageOpen true");
        Assert.True(Play.On("Step2"));
    }

    [Fact]
    public void APageOpenedAgainFindsItsHiddenAdButton()
    {
        Shell shell = Level(0, true);
        // Three open-and-close cycles with ads off must each leave the button hidden. After ads
        // are turned on, the next opening finds the button and shows it again.
        for (int i = 0; i < 3; i++)
        {
            shell.Run("send UIAnimation FallPageOpen true");
            Assert.True(Play.On("FallPanel"));
            Assert.False(Play.On("FallPanelButton2"));
            shell.Run("send UIAnimation FallPageOpen false");
        }
        shell.Run("send PlayManager setAdShow show");
        shell.Run("send UIAnimation FallPageOpen true");
        Assert.True(Play.On("FallPanelButton2"));
    }

    [Fact]
    public void FreeModeStaysOnTheFirstStep()
    {
        Shell shell = Level(0, true);
        // In free mode, opening the page again stays on Step1 and leaves the health counter at 0.
        shell.Run("send UIAnimation HealthPageOpen true");
        shell.Run("send UIAnimation HealthPageOpen false");
        shell.Run("send UIAnimation HealthPageOpen true");
        Assert.True(Play.On("Step1"));
        Assert.False(Play.On("Step2"));
        Assert.Equal(0, UIAnimation.instance.HealthNum);
    }

    [Fact]
    public void CollisionsAndTimeOutOpenTheirPages()
    {
        Shell shell = Level(0);
        // Each collision is followed by 1.1 seconds of play. Eleven hits are expected to open the
        // health page and pause the game.
        for (int i = 0; i < 11; i++)
        {
            shell.Run("collide Truck0(Clone) Barrel0");
            shell.Run("run 1.1");
        }
        Assert.True(Play.On("HealthPanel"));
        Assert.Equal(0f, Time.timeScale);
        shell.Run("send UIAnimation adReviveCall s_ad_health,1");
        Assert.Equal(1f, Time.timeScale);
        // 180 more seconds of play is enough to use up level 0's clock, which opens the time-out
        // page and pauses again.
        shell.Run("run 180");
        Assert.True(Play.On("TimeOutPanel"));
        Assert.Equal(0f, Time.timeScale);
        shell.Run("send UIAnimation adReviveCall s_ad_timeup,1");
        Assert.False(Play.On("TimeOutPanel"));
    }

    [Fact]
    public void ReviveMessagesWithoutOneCommaAreIgnored()
    {
        Shell shell = Level(0);
        // These messages have no comma, two commas, or an unknown key. Each one is ignored: no
        // page opens and time keeps running.
        foreach (string message in new[] { "s_ad_fall", "s_ad_fall,0,1", "s_ad_other,0" })
        {
            shell.Run("send UIAnimation adReviveCall " + message);
            Assert.False(Play.On("FallPanel"));
            Assert.Equal(1f, Time.timeScale);
        }
        // Flag 0 opens the named page instead of reviving, and it does so for both the fall and
        // worker keys.
        shell.Run("send UIAnimation adReviveCall s_ad_fall,0");
        Assert.True(Play.On("FallPanel"));
        shell.Run("send UIAnimation adReviveCall s_ad_worker,0");
        Assert.True(Play.On("WorkerPanel"));
    }

    [Fact]
    public void FuelDrainsWhileTheEngineRunsAndAnAdFillsIt()
    {
        Shell shell = Level(0, true);
        // NotiFiFuelFill false starts fuel use. Over 10 seconds about 5 of 100 units burn, and the
        // bar's fill follows at 0.95.
        shell.Run("send FuelSystem NotiFiFuelFill false");
        Assert.True(FuelSystem.instance.FuelInUse);
        shell.Run("run 10");
        Assert.InRange(FuelSystem.instance.FuelValue, 94.9f, 95.1f);
        Assert.InRange(Play.Obj("FuelBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.949f, 0.951f);
        // With the engine off, the fuel value holds still over the same 10 seconds.
        shell.Run("set Truck0(Clone) RCCCarControllerV2.engineRunning false");
        shell.Run("run 10");
        Assert.InRange(FuelSystem.instance.FuelValue, 94.9f, 95.1f);
        shell.Run("set Truck0(Clone) RCCCarControllerV2.engineRunning true");
        // 0.2 units run out within one second, which opens the empty-fuel panel and pauses the
        // game.
        shell.Run("set FuelSystem FuelSystem.FuelValue 0.2");
        shell.Run("run 1");
        Assert.True(Play.On("FuelFillEmpty"));
        Assert.Equal("没油了", Play.Text("FuelFillEmptyText0"));
        Assert.Equal(0f, Time.timeScale);
        shell.Run("send FuelSystem NotiFiFuelEmpty false");
        shell.Run("run 1");
        Assert.False(Play.On("FuelFillEmpty"));
        // Button index 10 rewards a full tank and sets time running again.
        Play.Reward(shell, 10);
        Assert.InRange(FuelSystem.instance.FuelValue, 99.9f, 100f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void FuelAddIsAPercentOfTheMaximum()
    {
        Level(0);
        FuelSystem fuel = FuelSystem.instance;
        // The added amount is a share of the maximum, not of the current value. 50% of 200 adds
        // 100 to 10, giving 110, and the empty flag is cleared.
        fuel.FuelMaxValue = 200;
        fuel.FuelValue = 10;
        fuel.FuelEmptyOnce = true;
        fuel.FuelPercentageAdd(50);
        Assert.Equal(110f, fuel.FuelValue);
        Assert.False(fuel.FuelEmptyOnce);
    }

    [Fact]
    public void FreeModeHidesItsObjectsRunsNoTimerAndSetsTheTrailer()
    {
        // Free mode on level 3 hides the free-mode objects, leaves the timer stopped, and fits the
        // trailer together with load 3.
        Shell shell = Level(3, true);
        Assert.False(Play.On("FreeModeObject0"));
        Assert.False(TImerScript.instance.startCounter);
        Assert.True(Play.On("Truck0Trailer"));
        Assert.True(Play.On("Truck0Load3"));
        Assert.Equal(3, Pm.CurrentTrailer);
    }

    [Fact]
    public void HornPlaysWithSoundOn()
    {
        Shell shell = Level(0);
        shell.Run("send OffroadManager PlayHorn");
        Assert.True(Play.Obj("OffroadHorn").GetComponent<AudioSource>().isPlaying);
        // Resetting isPlaying means the second check sees only the new call. After SetSound the
        // horn stays silent.
        Play.Obj("OffroadHorn").GetComponent<AudioSource>().isPlaying = false;
        shell.Run("send UIAnimation SetSound");
        shell.Run("send OffroadManager PlayHorn");
        Assert.False(Play.Obj("OffroadHorn").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void RewardedAdsCloseTheFailurePagesAndDoubleTheCash()
    {
        Shell shell = Level(0);
        shell.Run("send UIAnimation FallPageOpen true");
        // Button indexes 5 and 8 revive from the fall and worker pages. Index 9, used after
        // finishing, doubles the total to 2000 and adds that sum to the money already paid.
        Play.Reward(shell, 5);
        Assert.False(Play.On("FallPanel"));
        shell.Run("send UIAnimation WorkerPageOpen true");
        Play.Reward(shell, 8);
        Assert.False(Play.On("WorkerPanel"));
        Play.Park(shell, "DropObject(Clone)", "Truck0(Clone)");
        int paid = PlayerPrefs.GetInt("MyMoney");
        Play.Reward(shell, 9);
        Assert.Equal(2000f, Off.TotalCash);
        Assert.Equal(paid + 2000, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal("2000", Play.Text("TotalCashText"));
    }
}
