using UnityEngine;
using Xunit;

public class CityTests
{
    [Fact]
    public void SavedExperienceGivesTheLevelByItsThresholds()
    {
        Shell shell = Play.Load("PlayOne");
        foreach (var (xp, level) in new[] { (99, 0), (100, 1), (299, 1), (300, 2), (14999, 15) })
        {
            PlayerPrefs.SetInt("curLvl", 0);
            PlayerPrefs.SetInt("xpPoints", xp);
            shell.Run("send DropPointManager XpPointsAndLevelUp");
            Assert.Equal(level, PlayerPrefs.GetInt("curLvl"));
        }
    }
}
