/*
 * Loads the menu, showroom, city and off-road scenes on freshly reset preferences and checks what
 * each one shows at start. The checks cover starting gold, splash timing, the saved truck, the
 * city's job rows and the saved level.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void MainMenuOpensWithTheStartingGold()
    {
        Shell shell = Play.Load("garage");
        // A new player gets 500 gold, which is also saved under MyMoney.
        Assert.Equal("500", Play.Text("GoldText"));
        Assert.Equal(500, PlayerPrefs.GetInt("MyMoney"));
        Assert.StartsWith("Version V", Play.Text("VersionText"));
        Assert.Equal("设置", Play.Text("SettingPanelText0"));
        Assert.True(Play.On("HomeGarage"));
        Assert.False(Play.Obj("HomePage0").GetComponent<DG.Tweening.DOTweenAnimation>().isBackwards);
        shell.Run("send UIAnimation InfoActive");
        Assert.True(Play.On("InfoPanel"));
    }

    [Fact]
    public void SplashStaysUntilAnAdIsReadyOrTenSecondsPass()
    {
        Shell shell = Play.Load("garage");
        Assert.False(Play.On("SplashScreen"));
        // Play.Load left ads ready, so the splash had already closed. Clearing the startup flag
        // and making ads unavailable makes the reload keep the splash up until ten seconds pass,
        // after which Splashads is saved as 1.
        SpleshPrompt.startup = false;
        UnityEngine.Advertisements.Advertisement.ready = false;
        shell.Run("load garage");
        shell.Run("run 9.5");
        Assert.True(Play.On("SplashScreen"));
        shell.Run("run 0.6");
        Assert.False(Play.On("SplashScreen"));
        Assert.Equal(1, PlayerPrefs.GetInt("Splashads"));
    }

    [Fact]
    public void ShowroomOpensOnTheSavedTruck()
    {
        Play.Load("garage");
        // ThisTruck picks the showroom's truck. Truck 3 is shown alone, with its name and a 65%
        // power label.
        PlayerPrefs.SetInt("ThisTruck", 3);
        new Shell().Run("load Home");
        Assert.True(Play.On("TruckPanel"));
        Assert.True(Play.On("Truck3"));
        Assert.False(Play.On("Truck0"));
        Assert.Equal("DAF XF", Play.Text("TruckNameText"));
        Assert.Equal("65%", Play.Text("PowerBarText"));
    }

    [Fact]
    public void CityStartsWithTheJobRowsOfTheCity()
    {
        Shell shell = Play.Load("PlayOne");
        Assert.Equal("所在城市 里加", Play.Text("CityNameText"));
        Assert.Equal("Baltic Cargo", Play.Text("JobRow0Text0"));
        Assert.Equal("里加", Play.Text("JobRow0Text1"));
        Assert.Equal("$1000", Play.Text("JobRow0Text6"));
        Assert.True(Play.On("PlayPanel"));
        // The minimap follows the player's truck, and the pick point icon is shown on it.
        Assert.Same(Play.Obj("Truck0"), bl_MiniMap.instance.m_Target);
        Assert.True(Play.Obj("PickPoint2Icon").GetComponent<bl_MiniMapItem>().isShown);
    }

    [Fact]
    public void OffroadLevelStartsFromTheSavedLevel()
    {
        Play.Load("garage");
        // A saved level of 25 is lowered to 19 and saved back. Level 19 puts the truck at x 19000
        // and the drop zone at z 400, and starts a 750-second clock with the fall counter at 0.
        PlayerPrefs.SetInt("Levelnum", 25);
        new Shell().Run("load PlayTwo");
        Assert.Equal(19, PlayerPrefs.GetInt("Levelnum"));
        Assert.True(Play.On("Level19Objects"));
        Assert.Equal(new Vector3(19000, 0, 400).ToString(), Play.Obj("DropObject(Clone)").transform.position.ToString());
        Assert.Equal(new Vector3(19000, 0, 0).ToString(), Play.Obj("Truck0(Clone)").transform.position.ToString());
        Assert.True(TImerScript.instance.startCounter);
        Assert.InRange(TImerScript.instance.minutes * 60 + TImerScript.instance.seconds, 749.8f, 750f);
        Assert.Equal(0, UIAnimation.instance.FallNum);
    }
}
