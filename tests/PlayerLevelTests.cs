/*
 * Checks experience levels: level 1 needs 500 and each later level 100 more. So 1100 gains two
 * levels (500 + 600), and adding 600 reaches level 2 with 100 over, saved to prefs.
 */
using UnityEngine;
using Xunit;

public class PlayerLevelTests
{
    [Fact]
    public void LevelsGrowByAHundredMoreExpEach()
    {
        PlayerPrefs.Open(Play.FreshPrefs());
        var level = new PlayerLevel();
        Assert.Equal(1, level.Level);
        Assert.Equal(500, level.NextLevelExp);
        Assert.Equal(2, level.LevelGain(1100));
        Assert.Equal(new[] { 500, 600, 700 }, level.LevelExpArray(1100));

        level.Add(600);
        Assert.Equal(2, level.Level);
        Assert.Equal(100, level.LevelExp);
        Assert.Equal(600, level.NextLevelExp);
        Assert.Equal(600, new PlayerLevel().Exp);
    }
}
