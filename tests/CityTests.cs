/*
 * Tests of the city scene that load PlayOne through Play.Load, drive it with text commands to the
 * returned Shell (trigger, send, click, run, set, move, collide, key), and read the results back
 * from Play helpers, singleton instances, Time.timeScale and PlayerPrefs. The helpers build on one
 * another. AtJobPoint parks the truck on a job point, Accepted goes on through Take to pick and
 * accept a job, and Deliver parks at the drop zone and lets four seconds pass before any result is
 * read. Every test begins by loading a scene, either directly or through one of these helpers,
 * before it touches any state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CityTests
{
    /// <summary>
    /// Reads PlayManager.instance again on each use, so it always refers to the PlayManager of the
    /// scene the latest load built.
    /// </summary>
    static PlayManager Pm { get { return PlayManager.instance; } }
    /// <summary>
    /// False for a job button that is still locked, which is how the job-list tests tell locked
    /// jobs from open ones.
    /// </summary>
    static bool Pressable(string name) { return Play.Obj(name).GetComponent<Button>().interactable; }

    /// <summary>The truck's four wheels in a job point, then the stopped truck staying in it.</summary>
    static Shell AtJobPoint(int city, float speed = 0)
    {
        Shell shell = Play.Load("PlayOne");
        // The speed is set before the wheels enter, so a nonzero value such as the 0.6 used by
        // MovingTruckOrFewerWheelsOpenNoJobs lets a test show that a moving truck opens no job
        // list.
        shell.Run("set Truck0 RCCCarControllerV2.speed " + speed);
        // All four wheel colliders must enter. Three wheels are not enough, and neither is a
        // fourth wheel that entered and then left again.
        for (int w = 0; w < 4; w++) shell.Run("trigger enter JobPoint" + city + " Truck0Wheel" + w);
        // Tests assert the job panel only after this stay event on the truck's body collider.
        shell.Run("trigger stay JobPoint" + city + " Truck0Collider");
        return shell;
    }

    /// <summary>Job point, job list, a job, Accept and the controls prompt closed.</summary>
    static Shell Accepted(int city, int job)
    {
        Shell shell = AtJobPoint(city);
        // Jobs above 1 start locked (job 2 in city 1 shows a lock), so the unlock-all flag is set
        // before taking one of them.
        if (job > 1) PlayerPrefs.SetInt("unlockAllJobs", 1);
        Take(shell, job);
        return shell;
    }

    static void Take(Shell shell, int job)
    {
        // The job list has to be open before any job button is clicked.
        shell.Run("send NewUIManager LevelSelectScreenPrompt");
        shell.Run("click JobButton" + job);
        shell.Run("click Accept");
        // Accept pauses the game behind the fuel prompt with timeScale 0. Answering false resumes
        // it at 1, so that later run commands advance the timer.
        shell.Run("send FuelSystem NotiFiFuelFillCity false");
    }

    static void Deliver(Shell shell)
    {
        // The four-second run comes after parking and before any completion counter or saved money
        // is read.
        Play.Park(shell, "DropZone", "Truck0");
        shell.Run("run 4");
    }

    [Fact]
    public void StoppedTruckOnAJobPointOpensTheCitysJobs()
    {
        // On city 2's job point, the panel opens with the city's name, the truck's body turns
        // kinematic, Accept is pressable and the job point itself hides.
        AtJobPoint(2);
        Assert.True(Play.On("JobPanel"));
        Assert.Equal(2, NewGameManager.instance._currentCityNo);
        Assert.Equal("所在城市 明斯特", Play.Text("CityNameText"));
        Assert.True(Pm.PlayerRB.isKinematic);
        Assert.True(Pressable("Accept"));
        Assert.False(Play.On("JobPoint2"));
    }

    [Fact]
    public void MovingTruckOrFewerWheelsOpenNoJobs()
    {
        // Even at 0.6 the truck counts as moving, so no job list opens.
        AtJobPoint(2, 0.6f);
        Assert.False(Play.On("JobPanel"));
        Shell shell = Play.Load("PlayOne");
        for (int w = 0; w < 3; w++) shell.Run("trigger enter JobPoint2 Truck0Wheel" + w);
        shell.Run("trigger stay JobPoint2 Truck0Collider");
        Assert.False(Play.On("JobPanel"));
        // A wheel that enters and then exits no longer counts toward the four, so the panel stays
        // shut.
        shell.Run("trigger enter JobPoint2 Truck0Wheel3");
        shell.Run("trigger exit JobPoint2 Truck0Wheel3");
        shell.Run("trigger stay JobPoint2 Truck0Collider");
        Assert.False(Play.On("JobPanel"));
    }

    [Fact]
    public void JobListLocksTheJobsNotUnlockedAndShowsTheClickedOne()
    {
        Shell shell = AtJobPoint(1);
        shell.Run("send NewUIManager LevelSelectScreenPrompt");
        Assert.Equal("钢材运输", Play.Text("JobButton1Title"));
        // City 1 starts with jobs 0 and 1 open, while job 2 is locked and shows its lock icon.
        Assert.True(Pressable("JobButton0"));
        Assert.True(Pressable("JobButton1"));
        Assert.False(Pressable("JobButton2"));
        Assert.True(Play.On("JobButton2Lock"));
        shell.Run("click JobButton1");
        // Clicking job 1 fills in its destination and the 35 km distance, and makes it the current
        // mission index.
        Assert.Equal("LISBON", Play.Text("Destination"));
        Assert.Equal("35 km", Play.Text("Distance"));
        Assert.Equal(1, NewGameManager.instance._currMissionIndex);
        // UnclockAllJobs opens even job 4 and hides its lock.
        shell.Run("send PlayManager UnclockAllJobs");
        Assert.True(Pressable("JobButton4"));
        Assert.False(Play.On("JobButton4Lock"));
    }

    [Fact]
    public void AcceptStartsTheJob()
    {
        Shell shell = AtJobPoint(1);
        shell.Run("send NewUIManager LevelSelectScreenPrompt");
        shell.Run("click JobButton1");
        shell.Run("click Accept");
        // City 1, job 1 gives a drop point at (2000, 0, 500), a 240-second limit, route and
        // mission number 6, pickup point 1 only, trailer 1 with load 1, and goods at the full 100.
        Assert.Equal(new Vector3(2000, 0, 500).ToString(), Play.Obj("DropPoint(Clone)").transform.position.ToString());
        Assert.Equal(240f, TImerScript.instance.minutes * 60 + TImerScript.instance.seconds);
        Assert.True(Play.On("Route6"));
        Assert.Equal(6, Pm.MissionNum);
        Assert.True(Play.On("PickPoint1"));
        Assert.False(Play.On("PickPoint0"));
        Assert.True(Play.On("CityTrailer1"));
        Assert.True(Play.On("CityTrailer1Load1"));
        Assert.Equal(100f, Pm.GoodsDamageSlider.value);
        Assert.True(Pm.MissionActive);
        // Accepting stops at the fuel prompt with time paused. Only the answer sent below resumes
        // time and puts the fuel system in use.
        Assert.True(Play.On("FuelFillPrompt"));
        Assert.Equal(0f, Time.timeScale);
        shell.Run("send FuelSystem NotiFiFuelFillCity false");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(FuelSystem.instance.FuelInUse);
    }

    [Fact]
    public void TimerCountsDownAndTimesOutDuringAJob()
    {
        Shell shell = Accepted(0, 0);
        // City 0, job 0 has a three-minute limit. One second shows 02 : 59, and 180 more seconds
        // reach 00 : 00, which opens the time-out panel and pauses the game.
        shell.Run("run 1");
        Assert.Equal("02 : 59", Play.Text("TimerText"));
        shell.Run("run 180");
        Assert.Equal(0f, TImerScript.instance.minutes);
        Assert.Equal("00 : 00", Play.Text("TimerText"));
        Assert.True(Play.On("TimeOutPanel"));
        Assert.Equal(0f, Time.timeScale);
        // Reward 3 resumes the game and restarts the counter with about two minutes: one second
        // later it reads 1 minute and between 58 and 60 seconds.
        Play.Reward(shell, 3);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(TImerScript.instance.startCounter);
        shell.Run("run 1");
        Assert.Equal(1f, TImerScript.instance.minutes);
        Assert.InRange(TImerScript.instance.seconds, 58f, 60f);
        // For adReviveCall with s_ad_timeup, a second argument of 0 pauses the game and 1 resumes
        // it.
        shell.Run("send UIAnimation adReviveCall s_ad_timeup,0");
        Assert.Equal(0f, Time.timeScale);
        shell.Run("send UIAnimation adReviveCall s_ad_timeup,1");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TimerBorrowsAMinuteAndTimesOutOnlyDuringAJob()
    {
        Shell shell = Play.Load("PlayOne");
        TImerScript timer = TImerScript.instance;
        // 61 seconds split into 1 minute and 1 second.
        timer.ConvertSecondsToMinutes(61);
        Assert.Equal(1f, timer.minutes);
        Assert.Equal(1f, timer.seconds);
        Pm.MissionActive = true;
        timer.startCounter = true;
        // After 1.1 s the seconds would drop below zero, so a minute is borrowed, leaving 0
        // minutes and about 59.9 seconds.
        shell.Run("run 1.1");
        Assert.Equal(0f, timer.minutes);
        Assert.InRange(timer.seconds, 59.5f, 60f);
        // With no job running, the counter stops instead of timing out: no time-out panel opens
        // and timeScale stays 1.
        Pm.MissionActive = false;
        shell.Run("run 0.1");
        Assert.False(timer.startCounter);
        Assert.False(Play.On("TimeOutPanel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SpeedOverTheLimitIsFinedOncePerSpell()
    {
        Shell shell = Accepted(0, 0);
        PlayerPrefs.SetInt("MyMoney", 2000);
        shell.Run("set Truck0 RCCCarControllerV2.speed 105");
        Assert.Equal("105 Km/h", Play.Text("SpeedText"));
        // 105 km/h held for 5.5 s is fined 100, with the limit shown as 50, taking 2000 down to
        // 1900.
        shell.Run("run 5.5");
        Assert.Equal(1900, PlayerPrefs.GetInt("MyMoney"));
        Assert.True(Play.On("FinePanel"));
        Assert.Equal("限速 = 50 KMPH\n总罚款 = 100 $", Play.Text("SpeedFineText"));
        // Another 10 s at the same speed takes nothing more, so one spell over the limit is fined
        // only once.
        shell.Run("run 10");
        Assert.Equal(1900, PlayerPrefs.GetInt("MyMoney"));
        shell.Run("set Truck0 RCCCarControllerV2.speed 60");
        // A check at 60 km/h closes the fine panel and ends the spell, so the next excess is fined
        // again.
        shell.Run("run 5.5");
        Assert.False(Play.On("FinePanel"));
        shell.Run("set Truck0 RCCCarControllerV2.speed 120");
        shell.Run("run 5.5");
        // At 120 km/h the fine is 500 with the limit shown as 80, taking 1900 down to 1400.
        Assert.Equal(1400, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal("限速 = 80 KMPH\n总罚款 = 500 $", Play.Text("SpeedFineText"));
        shell.Run("set Truck0 RCCCarControllerV2.speed 60");
        shell.Run("run 5.5");
        // With only 60 left, the 500 fine leaves a balance of 0, not a negative one.
        PlayerPrefs.SetInt("MyMoney", 60);
        shell.Run("set Truck0 RCCCarControllerV2.speed 120");
        shell.Run("run 5.5");
        Assert.Equal(0, PlayerPrefs.GetInt("MyMoney"));
    }

    [Fact]
    public void SpeedIsCheckedEveryIntervalNotEveryFrame()
    {
        Shell shell = Accepted(0, 0);
        // The first run lets a second pass, and the 3 s that follow still bring no check. The
        // check lands within the next 1.2 s, between 4 and 5.2 s after the job starts.
        shell.Run("run 1");
        shell.Run("set Truck0 RCCCarControllerV2.speed 120");
        shell.Run("run 3");
        Assert.False(Play.On("FinePanel"));
        shell.Run("run 1.2");
        Assert.True(Play.On("FinePanel"));
    }

    [Fact]
    public void DistanceShowsKmFrom250UnitsAndMetresBelow()
    {
        Shell shell = Accepted(0, 0);
        shell.Run("move Truck0 0 0 0");
        // Here the remaining distance is shown in km. The two metre readings below differ by 796 m
        // over the 199 units moved between them, which is four metres per unit.
        Assert.Equal("1 km", Play.Text("DistanceText"));
        shell.Run("move Truck0 0 0 51");
        Assert.Equal("996 m", Play.Text("DistanceText"));
        shell.Run("move Truck0 0 0 250");
        Assert.Equal("200 m", Play.Text("DistanceText"));
    }

    [Fact]
    public void CollisionsDamageTheGoodsOnceASecondUntilThePanelOpens()
    {
        Shell shell = Accepted(0, 0);
        // Two hits in the same instant take only 10 off, bringing 100 to 90. A second must pass
        // before another hit counts.
        shell.Run("collide Truck0 AICar");
        shell.Run("collide Truck0 AICar");
        Assert.Equal(90f, Pm.GoodsDamageSlider.value);
        // Nine more hits a second apart take the goods from 90 to 0 at 10 each without opening the
        // panel. Only the hit after that, at 0, opens the goods and health panels and pauses the
        // game.
        for (int i = 0; i < 9; i++)
        {
            shell.Run("run 1");
            shell.Run("collide Truck0 AICar");
        }
        Assert.Equal(0f, Pm.GoodsDamageSlider.value);
        Assert.False(Play.On("GoodsPanel"));
        shell.Run("run 1");
        shell.Run("collide Truck0 AICar");
        Assert.True(Play.On("GoodsPanel"));
        Assert.True(Play.On("HealthPanel"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void DeliveryPaysTheJobAndUnlocksTheNext()
    {
        Shell shell = Accepted(1, 1);
        // Sixty of the job's 240 seconds pass, so 180 are left at delivery.
        shell.Run("run 60");
        Deliver(shell);
        Assert.True(Play.On("CompletePanel"));
        Assert.False(Play.On("Route6"));
        Assert.False(TImerScript.instance.startCounter);
        // The pay for city 1, job 1 is 1350 in job money, a 200 distance bonus, no damage fine,
        // and a time bonus of 500 × 180 / 240 = 375. The total is 1925, saved to MyMoney rounded
        // half up.
        Assert.Equal("$1350", Play.Text("JobMoneyCounter"));
        Assert.Equal("$200", Play.Text("DistanceBonusCounter"));
        Assert.Equal("- $0", Play.Text("DamageCounter"));
        float time = 500f * 180 / 240;
        Assert.Equal("$" + time.ToString("f0"), Play.Text("TimeBonusCounter"));
        Assert.Equal("$" + (1350 + 200 + time).ToString("f0"), Play.Text("TotalCounter"));
        Assert.Equal((int)(1350 + 200 + time + 0.5f), PlayerPrefs.GetInt("MyMoney"));
        // The job gives 150 XP, which is level 1, writes 1 under key 25 to unlock the next job,
        // and ends the mission.
        Assert.Equal(150, PlayerPrefs.GetInt("xpPoints"));
        Assert.Equal("Level 1", Play.Text("LevelText"));
        Assert.Equal(1, PlayerPrefs.GetInt("25"));
        Assert.False(Pm.MissionActive);
    }

    [Fact]
    public void DoubleExpPayTwiceAndDamageAndTicketsAreTaken()
    {
        Shell shell = Accepted(0, 0);
        // The double-pay flag, two traffic tickets and goods at 30 are all set before delivering
        // with the full time still left.
        PlayerPrefs.SetInt("twoex", 1);
        NewGameManager.instance._trafficTickets = 2;
        Pm.GoodsDamageSlider.value = 30;
        Deliver(shell);
        float total = NewDropPoint.instance._totalrvnInst._earnedRewards;
        // The damage fine is (100 − 30) × 10 = 700 and two tickets cost 500, so the total is 500 +
        // 200 + 1000 − 700 − 500 = 500. MyMoney then holds twice that.
        Assert.Equal("- $700", Play.Text("DamageCounter"));
        Assert.Equal("$500", Play.Text("TrafficCounter"));
        Assert.Equal(500 + 200 + 1000 - 700 - 500, total);
        Assert.Equal(2 * (int)total, PlayerPrefs.GetInt("MyMoney"));
    }

    [Fact]
    public void TimeBonusIsTheShareOfTheLimitLeftAndNothingForAnOverrun()
    {
        Shell shell = Play.Load("PlayOne");
        NewGameManager.instance._currentCityNo = 2;
        NewGameManager.instance._currMissionIndex = 1;
        TImerScript timer = TImerScript.instance;
        // These pairs trace CalculateTimeBonus for city 2, mission 1: 120 gives 250, 360 gives
        // nothing, and 0 gives the whole 500.
        foreach (var (taken, bonus) in new[] { (120, 250f), (360, 0f), (0, 500f) })
        {
            timer.ConvertSecondsToMinutes(taken);
            Assert.Equal(bonus, NewUIManager.instance.CalculateTimeBonus());
        }
    }

    [Fact]
    public void DamageFineIsTenAPointUpTo1000()
    {
        Play.Load("PlayOne");
        // The fine is ten per point below the slider's maximum: (100 − 70) × 10 = 300. With a
        // maximum of 200 and a value of 0, the 2000 is capped at 1000.
        Pm.GoodsDamageSlider.value = 70;
        Pm.GetDamageFine();
        Assert.Equal(300f, Pm.GoodsDamage);
        Pm.GoodsDamageSlider.maxValue = 200;
        Pm.GoodsDamageSlider.value = 0;
        Pm.GetDamageFine();
        Assert.Equal(1000f, Pm.GoodsDamage);
    }

    [Fact]
    public void NextJobIsUnlockedOnlyBelowTheLast()
    {
        Shell shell = Accepted(3, 0);
        // Mission 3 in city 3 still writes the next mission's unlock under key 73. At mission 4 no
        // prefs key is added at all, so the last job unlocks nothing.
        NewGameManager.instance._currMissionIndex = 3;
        NewDropPoint.instance.UnlockNextMission();
        Assert.Equal(1, PlayerPrefs.GetInt("73"));
        int keys = Host.Prefs.Count;
        NewGameManager.instance._currMissionIndex = 4;
        NewDropPoint.instance.UnlockNextMission();
        Assert.Equal(keys, Host.Prefs.Count);
    }

    [Fact]
    public void SavedExperienceGivesTheLevelByItsThresholds()
    {
        Shell shell = Accepted(0, 0);
        // The XP thresholds are 100 for level 1 and 300 for level 2, and 14999 XP reaches level
        // 15.
        foreach (var (xp, level) in new[] { (99, 0), (100, 1), (299, 1), (300, 2), (14999, 15) })
        {
            // curLvl is reset on each pass, so every level comes from the XP value alone.
            PlayerPrefs.SetInt("curLvl", 0);
            PlayerPrefs.SetInt("xpPoints", xp);
            shell.Run("send DropPoint(Clone) XpPointsAndLevelUp");
            Assert.Equal(level, PlayerPrefs.GetInt("curLvl"));
        }
    }

    [Fact]
    public void ContinuingAfterDeliveryGoesBackToTheRoad()
    {
        Shell shell = Accepted(0, 0);
        Deliver(shell);
        // Continuing hides the complete panel and the city trailer, shows pickup point 3 and job
        // point 0, and frees the truck's body.
        shell.Run("send PlayManager MissionContinue");
        Assert.False(Play.On("CompletePanel"));
        Assert.True(Play.On("PlayPanel"));
        Assert.False(Play.On("CityTrailer0"));
        Assert.True(Play.On("PickPoint3"));
        Assert.True(Play.On("JobPoint0"));
        Assert.False(Pm.PlayerRB.isKinematic);
    }

    [Fact]
    public void LaterRoundsListTheCitysJobsAndArePaid()
    {
        Shell shell = Accepted(1, 0);
        Deliver(shell);
        shell.Run("send PlayManager MissionContinue");
        Play.Park(shell, "JobPoint2", "Truck0");
        shell.Run("send NewUIManager LevelSelectScreenPrompt");
        // In the second round, at city 2, job 1 is listed at 1450 while job 2 stays locked.
        // Delivering it pays a total of 2150.
        Assert.Equal("1450", Play.Text("JobButton1Cost"));
        Assert.True(Pressable("JobButton1"));
        Assert.False(Pressable("JobButton2"));
        Take(shell, 1);
        int saved = PlayerPrefs.GetInt("MyMoney");
        Deliver(shell);
        Assert.Equal("$2150", Play.Text("TotalCounter"));
        Assert.Equal(saved + 2150, PlayerPrefs.GetInt("MyMoney"));

        shell.Run("send PlayManager MissionContinue");
        // ContinueLevelCOmplete followed by four seconds closes the complete panel, puts the
        // camera back on the truck and zeroes the time bonus counter.
        shell.Run("send NewUIManager ContinueLevelCOmplete");
        shell.Run("run 4");
        Assert.False(Play.On("CompletePanel"));
        Assert.Same(Play.Obj("Truck0").transform, RCCCarCamera.instance.playerCar);
        Assert.Equal(0f, Play.Obj("TimeBonusCounter").GetComponent<TotalTImeBonus>()._rewards);
        Play.Park(shell, "JobPoint1", "Truck0");
        Take(shell, 1);
        saved = PlayerPrefs.GetInt("MyMoney");
        Deliver(shell);
        // The third round, back at city 1 on job 1, pays 2050. The shell still reports the closing
        // message as sent.
        Assert.Equal("$2050", Play.Text("TotalCounter"));
        Assert.Equal(saved + 2050, PlayerPrefs.GetInt("MyMoney"));
        Assert.StartsWith("sent", shell.Run("send NewUIManager ContinueLevelCOmplete"));
    }

    [Fact]
    public void ControlButtonsSaveTheSchemeAndSteer()
    {
        Shell shell = Play.Load("PlayOne");
        RCCCarControllerV2 controls = Play.Obj("Truck0").GetComponent<RCCCarControllerV2>();
        controls.engineRunning = false;
        // StartEngine sets engineRunning back to true on the truck's controller.
        shell.Run("send NewUIManager StartEngine");
        Assert.True(controls.engineRunning);
        // SteeringSelect saves control scheme 1 and shows the Swipe1 sprite. ButtonControl further
        // down saves 0 and shows Swipe3.
        shell.Run("send NewUIManager SteeringSelect");
        Assert.Equal(1, PlayerPrefs.GetInt("con"));
        Assert.Equal("Swipe1", Play.Obj("SteeringButtons").GetComponent<Image>().sprite.name);
        // Pausing turns GUI.enabled off, and continuing turns it back on.
        shell.Run("send NewUIManager PausePannel");
        Assert.False(GUI.enabled);
        shell.Run("send NewUIManager ContinuePauseButton");
        Assert.True(GUI.enabled);
        // After continuing, steering-wheel control is on, unless there is no current truck or
        // steering was not chosen.
        Assert.True(NewUIManager.instance._currTruck == null || controls.steeringWheelControl || !Pm.SteeringGet);
        shell.Run("send NewUIManager ButtonControl");
        Assert.Equal(0, PlayerPrefs.GetInt("con"));
        Assert.Equal("Swipe3", Play.Obj("ButtonControls").GetComponent<Image>().sprite.name);
        shell.Run("send NewUIManager EnableLoadingPannel");
        Assert.True(Play.On("LoadingPanel"));
        // Half a second after Drive, the loading panel is gone and the camera follows the truck.
        shell.Run("send NewUIManager Drive");
        shell.Run("run 0.5");
        Assert.False(Play.On("LoadingPanel"));
        Assert.Same(Play.Obj("Truck0").transform, RCCCarCamera.instance.playerCar);
    }

    [Fact]
    public void DeclineFreesTheTruckAndBringsTheJobPointBack()
    {
        Shell shell = AtJobPoint(3);
        // Declining closes the panel and frees the truck. Job point 3 stays hidden and shows again
        // within 10.1 s.
        shell.Run("send PlayManager DeclineMission");
        Assert.False(Play.On("JobPanel"));
        Assert.False(Pm.PlayerRB.isKinematic);
        Assert.False(Play.On("JobPoint3"));
        shell.Run("run 10.1");
        Assert.True(Play.On("JobPoint3"));
    }

    [Fact]
    public void PauseAndLeave()
    {
        Shell shell = Play.Load("PlayOne");
        // Escape pauses the game and opens the pause panel. SettingsToGarage and GameContinue
        // resume it, and GamePause pauses it.
        shell.Run("key Escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.On("PausePanel"));
        shell.Run("send UIAnimation SettingsToGarage");
        Assert.Equal(1f, Time.timeScale);
        shell.Run("send UIAnimation GamePause");
        Assert.Equal(0f, Time.timeScale);
        shell.Run("send UIAnimation GameContinue");
        Assert.Equal(1f, Time.timeScale);
        // Retry reaches Home and HomeCall reaches garage, each checked 0.2 s later because the
        // scene swap waits for the end of a frame.
        shell.Run("send PlayManager Retry");
        shell.Run("run 0.2");
        Assert.Equal("Home", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        shell.Run("load PlayOne");
        shell.Run("send PlayManager HomeCall");
        shell.Run("run 0.2");
        Assert.Equal("garage", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TruckControlsSwitchLightsGearsAndViews()
    {
        Shell shell = Play.Load("PlayOne");
        // Head lights switch on both the controller flag and the UI icon.
        shell.Run("send PlayManager HeadLightON");
        Assert.True(Pm.Controls.headLightsOn);
        Assert.True(Play.Obj("HeadLightUI").GetComponent<Image>().enabled);
        shell.Run("send PlayManager TurnBothOn");
        // With both indicators blinking, the two truck lights are lit at 0.55 s, and the left
        // indicator icon is off at 1.05 s.
        shell.Run("run 0.55");
        Assert.True(Play.Obj("Truck0LightLeft").GetComponent<Light>().enabled && Play.Obj("Truck0LightRight").GetComponent<Light>().enabled);
        shell.Run("run 0.5");
        Assert.False(Play.Obj("LeftIndicator").GetComponent<Image>().enabled);
        // The hand brake toggles: the first press freezes all three position axes and the second
        // clears every constraint.
        shell.Run("send PlayManager HandBreackButton");
        Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ, Pm.PlayerRB.constraints);
        shell.Run("send PlayManager HandBreackButton");
        Assert.Equal(RigidbodyConstraints.None, Pm.PlayerRB.constraints);
        // GearChange shows GBI and clears GearUp, and getDirection allows reverse.
        shell.Run("send PlayManager GearChange");
        Assert.True(Play.On("GBI"));
        Assert.False(Pm.GearUp);
        shell.Run("send PlayManager HornPlay");
        Assert.True(Play.Obj("Truck0Horn").GetComponent<AudioSource>().isPlaying);
        shell.Run("send PlayManager getDirection");
        Assert.True(Pm.cangoreverse);
        // Camera count 6 hides meter 1 and the driver model.
        shell.Run("set PlayManager PlayManager.CameraCount 6");
        Assert.False(Play.On("Meter1"));
        Assert.False(Play.On("Truck0Driver"));
        // isFullScreen is static, so it is set back to false after the check. With full screen on,
        // MapClick puts the minimap's lower anchor at (0.5, 0.5).
        bl_MiniMap.isFullScreen = true;
        shell.Run("send PlayManager MapClick");
        Assert.Equal(new Vector2(0.5f, 0.5f).ToString(), Play.Obj("MiniMap").GetComponent<RectTransform>().anchorMin.ToString());
        bl_MiniMap.isFullScreen = false;
    }

    [Fact]
    public void HornIsSilentWithSoundOff()
    {
        Shell shell = Play.Load("PlayOne");
        // SetSound, run from the scene's starting state, turns sound off, so the horn stays
        // silent.
        shell.Run("send UIAnimation SetSound");
        shell.Run("send PlayManager HornPlay");
        Assert.False(Play.Obj("Truck0Horn").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void GoodsInfoShowsTheRunningJob()
    {
        Shell shell = Accepted(1, 0);
        // GetGoodsInfo toggles. The first call fills the panel with the running job (city 1, job
        // 0: 1100 pay, 20 km, 15 minutes), and the second closes it.
        shell.Run("send PlayManager GetGoodsInfo");
        Assert.Equal("公司 = Danube Freight\n运输产品 = 家具\n目的地 = 明斯特\n报酬 = 1100 $\n运输距离 = 20 km\n运输时间 0小时 15分钟", Play.Text("GoodsInfoText"));
        shell.Run("send PlayManager GetGoodsInfo");
        Assert.False(Play.On("GoodsInfoPanel"));
    }

    [Fact]
    public void TrailerPickupPutsItsModelOnTheTruck()
    {
        Shell shell = Play.Load("PlayOne");
        shell.Run("run 0.1");
        // Entering the pickup trigger hides it and puts the trailer on the truck, with load 2
        // showing and load 0 hidden.
        shell.Run("trigger enter TrailerPickupTrigger Truck0Collider");
        Assert.False(Play.On("TrailerPickup"));
        Assert.True(Play.On("Truck0Trailer"));
        Assert.True(Play.On("Truck0Load2"));
        Assert.False(Play.On("Truck0Load0"));
        // Loads wrap around: two steps forward from 2 reach 0, and one step back from 0 reaches 3.
        shell.Run("send PlayManager TrailerNext");
        shell.Run("send PlayManager TrailerNext");
        Assert.True(Play.On("Truck0Load0"));
        shell.Run("send PlayManager TrailerPre");
        Assert.True(Play.On("Truck0Load3"));
    }

    [Fact]
    public void HealthReviveClosesThePageWithGoodsAtHalf()
    {
        Shell shell = Accepted(0, 0);
        // s_ad_health with 0 opens the health page and pauses. No second argument, or a third one,
        // leaves the page open. Only a plain 1 closes it, sets goods to 50 and resumes.
        shell.Run("send UIAnimation adReviveCall s_ad_health,0");
        Assert.True(Play.On("HealthPanel"));
        Assert.Equal(0f, Time.timeScale);
        shell.Run("send UIAnimation adReviveCall s_ad_health");
        shell.Run("send UIAnimation adReviveCall s_ad_health,1,2");
        Assert.True(Play.On("HealthPanel"));
        shell.Run("send UIAnimation adReviveCall s_ad_health,1");
        Assert.False(Play.On("HealthPanel"));
        Assert.Equal(50f, Pm.GoodsDamageSlider.value);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RewardedAdsRestoreTheGoodsAndTimeAndDoubleThePay()
    {
        Shell shell = Accepted(0, 0);
        Pm.GoodsDamageSlider.value = 0;
        shell.Run("send UIAnimation HealthPageOpen true");
        // Reward 2 closes the health page and restores goods from 0 to 50. Reward 7 closes the
        // page as well.
        Play.Reward(shell, 2);
        Assert.False(Play.On("HealthPanel"));
        Assert.Equal(50f, Pm.GoodsDamageSlider.value);
        shell.Run("send UIAnimation HealthPageOpen true");
        Play.Reward(shell, 7);
        Assert.False(Play.On("HealthPanel"));
        shell.Run("send UIAnimation TimeOutPageOpen true");
        float left = TImerScript.instance.minutes;
        // Reward 6 closes the time-out page and adds one minute to the timer.
        Play.Reward(shell, 6);
        Assert.False(Play.On("TimeOutPanel"));
        Assert.Equal(left + 1, TImerScript.instance.minutes);
        Deliver(shell);
        int paid = PlayerPrefs.GetInt("MyMoney");
        // Reward 4 after a delivery pays the earned total a second time, disables the double-claim
        // button and marks the job money " X 2".
        Play.Reward(shell, 4);
        Assert.Equal(paid + (int)Pm.TotalRev._earnedRewards, PlayerPrefs.GetInt("MyMoney"));
        Assert.False(Pm.DoubleClaim.interactable);
        Assert.EndsWith(" X 2", Play.Text("JobMoneyCounter"));
    }
}
