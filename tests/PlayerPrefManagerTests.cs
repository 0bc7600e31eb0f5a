/*
 * Checks PlayerPrefManager directly after clearing the prefs: Level 1 open and sound on by
 * default, a level unlocked by UnlockLevel in its own scene, and every level after UnlockAllLevel.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerPrefManagerTests
{
    [Fact]
    public void FreshInstallOpensLevelOneAndUnlocksAsLevelsAreReached()
    {
        PlayerPrefs.DeleteAll();
        Assert.True(PlayerPrefManager.LevelIsUnlocked("Level 1"));
        Assert.False(PlayerPrefManager.LevelIsUnlocked("Level 2"));
        Assert.Equal("ON", PlayerPrefManager.GetSound());

        Engine.Load("Level 2");
        PlayerPrefManager.UnlockLevel();
        Assert.True(PlayerPrefManager.LevelIsUnlocked("Level 2"));
        Assert.False(PlayerPrefManager.LevelIsUnlocked("Level 3"));

        PlayerPrefManager.UnlockAllLevel();
        for (int i = 1; i <= 16; i++) Assert.True(PlayerPrefManager.LevelIsUnlocked("Level " + i));
    }
}
