/*
 * Checks the start menu's buttons, the achievements screen and the achievement files in the
 * persistent data folder. Tests write or damage achievements.ggj directly, then rebuild the scene
 * so the next load reads it, and list the shown tiles through TileNames. The streak test shows the
 * record in unlocked.ggj surviving a rebuild, so an achievement already unlocked is not shown a
 * second time.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartMenuAndAchievementTests : SceneTest
{
    static string DataFile(string name) => Path.Combine(Application.persistentDataPath, name);

    static string[] TileNames()
    {
        var container = Find("AchievementList").transform;
        // Reads each tile's name text in child order, so index 0 is the first tile listed.
        return Enumerable.Range(0, container.childCount).Select(i => container.GetChild(i).GetComponent<AchievementComponent>().achName.text).ToArray();
    }

    [Fact]
    public void MenuButtonsLoadLevelsAndQuit()
    {
        Do("click Credits");
        Assert.Equal("credits", Application.loadedLevelName);
        // The click loaded another level, so each button is tried on a newly built menu.
        Scene.Build();
        Do("click Play");
        Assert.Equal("howToPlay", Application.loadedLevelName);
        Assert.Null(GameObject.Find("Menu"));
        Scene.Build();
        Do("click Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AchievementsScreenShowsTheTilesAndBackShowsTheMenu()
    {
        Do("click Achievements");
        Assert.False(Get<Canvas>("Menu").enabled);
        Assert.True(Find("AchievementList").activeInHierarchy);
        Assert.Equal(12, TileNames().Length);
        var tile = Find("AchievementList").transform.GetChild(3).GetComponent<AchievementComponent>();
        Assert.Equal(("Master", "Hit 50 keys in a row.", "points", "Achievements/5"), (tile.achName.text, tile.achDesc.text, tile.rewardImage.sprite.name, tile.image.sprite.name));
        Do("click AchievementsBack");
        Assert.False(Find("AchievementList").activeSelf);
        Assert.True(Get<Canvas>("Menu").enabled);
    }

    [Fact]
    public void AchievementFileIsWrittenThenReadAndADamagedOneFallsBack()
    {
        // Building the scene has already written the default file.
        Assert.True(File.Exists(DataFile("achievements.ggj")));
        using (var writer = new BinaryWriter(File.Create(DataFile("achievements.ggj"))))
        {
            // A count of 1, then one entry: an int, the name, the description and two more ints.
            writer.Write(1);
            writer.Write(0);
            writer.Write("From file");
            writer.Write("Read back.");
            writer.Write(2);
            writer.Write(1);
        }
        Scene.Build();
        // The single entry from the file replaces the twelve defaults.
        Assert.Equal(new[] { "From file" }, TileNames());

        // A count with no entries behind it.
        File.WriteAllBytes(DataFile("achievements.ggj"), new byte[] { 12, 0, 0, 0 });
        // The count promises twelve entries but the bytes end after it, so loading falls back to
        // the defaults and rewrites the file, which then holds more than the four bytes written.
        Scene.Build();
        Assert.Equal("Beginner", TileNames()[0]);
        Assert.Equal(12, TileNames().Length);
        Assert.True(new FileInfo(DataFile("achievements.ggj")).Length > 4);
    }

    [Fact]
    public void StreakUnlocksOnceAndNotAgainAfterARestart()
    {
        var animator = Get<Animator>("AchievementManager");
        Do("set GameValues hitsWithoutFailing 4", "call AchievementManager CheckIfUnlockedAchievement");
        Assert.False(Find("Unlocked").activeSelf);
        // Checking twice at the same streak must still show one unlock.
        Do("set GameValues hitsWithoutFailing 8", "call AchievementManager CheckIfUnlockedAchievement", "call AchievementManager CheckIfUnlockedAchievement");
        Assert.True(Find("Unlocked").activeSelf);
        Assert.Equal(("Student", "Hit 8 keys in a row.", "Achievements/1"), (Get<Text>("UnlockedName").text, Get<Text>("UnlockedDescription").text, Get<Image>("UnlockedIcon").sprite.name));
        Assert.True(animator.GetBool("unlocked"));
        // The saved unlock record is compared byte for byte, so a change to its layout fails here.
        Assert.Equal(new byte[] { 1, 0, 0, 0, 1, 0, 0, 0 }, File.ReadAllBytes(DataFile("unlocked.ggj")));
        Do("call AchievementManager StopAnim");
        Assert.False(animator.GetBool("unlocked"));

        Scene.Build();
        // The unlock was read back from the file, so the same streak shows nothing now.
        Do("set GameValues hitsWithoutFailing 8", "call AchievementManager CheckIfUnlockedAchievement");
        Assert.False(Find("Unlocked").activeSelf);
        Assert.False(Get<Animator>("AchievementManager").GetBool("unlocked"));
        // A different achievement still unlocks after the rebuild.
        Do("set GameValues totalHits 50", "call AchievementManager CheckIfUnlockedAchievement");
        Assert.Equal("Hit 50 keys accumulative.", Get<Text>("UnlockedDescription").text);
    }
}
