/*
 * Checks that GameData, reached through DataManager, is created with defaults on a first start,
 * survives a restart, is merged with skins and levels added to the lists, and answers its lock,
 * completion and lookup queries by the rules shown. Several tests change data, call Restart and
 * read it back to see what persisted.
 */
using System;
using UnityEngine;
using Xunit;

public class SavedProgressTests : GameTest
{
    [Fact]
    public void AFirstStartCreatesTheDataAndARestartKeepsIt()
    {
        StartGame();
        Assert.True(Data.IsDataInit);
        Assert.Equal("Default", Data.SelectedSkin);
        Assert.Equal("Default", Data.UnlockedSkins);
        Assert.Equal("1", Data.UnlockedLevels);
        Assert.Equal("level-1", Data.LastLevelPlayed.LevelUniqueID);

        Data.HighScore = 12;
        GameManager.Instance.UpdateDiamonds(70);
        Click("Canvas/SkinSelect/Default");
        Wait(1);
        Click("Canvas/SkinsManager/SkinsSelection/Panel/Scroll/SkinsContainer/Ruby");
        DateTime gift = Data.GiftTime;
        Restart();
        // Diamonds read 20 after the Ruby click, so the purchase spent diamonds, and both it and
        // the selection survived the restart.
        Assert.Equal(20, Data.Diamonds);
        Assert.Equal(12, Data.HighScore);
        Assert.Equal("Ruby", Data.SelectedSkin);
        Assert.Equal("Default, Ruby", Data.UnlockedSkins);
        // The gift time is kept exactly, not renewed by the restart.
        Assert.Equal(gift, Data.GiftTime);
        Assert.Equal("20", Find("Canvas/Diamonds/DiamondsText").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void SkinsAndLevelsNewToTheListsAreMergedInLocked()
    {
        StartGame();
        Data.SkinsDic.Remove("Star");
        Data.SkinsDic["Ruby"].IsLocked = false;
        DataManager.Instance.Save();
        Restart();
        // Star, removed from the saved data, is added back locked, while Ruby keeps its saved
        // unlocked state.
        Assert.Equal(4, Data.SkinsDic.Count);
        Assert.True(Data.SkinsDic["Star"].IsLocked);
        Assert.False(Data.SkinsDic["Ruby"].IsLocked);

        Levels levels = Levels.Instance;
        foreach (string id in new[] { "b", "c" })
        {
            LevelData level = new GameObject(id).AddComponent<LevelData>();
            level.UniqueID = id;
            level.Number = levels.LevelsData.Count + 1;
            levels.LevelsData.Add(level);
        }

        Data.LevelsDataDic["level-1"].CompletionTime = 30;
        Data.UpdateLevelsDic();
        // Level-1 now has a completion time, so the level after it opens; c, after the uncompleted
        // b, stays locked.
        Assert.False(Data.LevelsDataDic["b"].IsLocked);
        Assert.True(Data.LevelsDataDic["c"].IsLocked);
        levels.LevelsData.RemoveAt(0);
        levels.LevelsData[0].Number = 1;
        Data.UpdateLevelsDic();
        // Entries for levels no longer in the list are dropped, and ids follow the renumbered
        // Number values.
        Assert.Equal(new[] { "b", "c" }, Data.LevelsDataDic.Keys);
        Assert.Equal(1, Data.GetLevelID("b"));
    }

    [Fact]
    public void GameDataLockCompletionAndLookupRules()
    {
        StartGame();
        GameData data = Data;
        Assert.True(data.IsLevelUnlocked("level-1"));
        Assert.False(data.IsLevelUnlocked("x"));
        data.AllLevelsUnlocked = true;
        Assert.True(data.IsLevelUnlocked("x"));
        data.AllLevelsUnlocked = false;

        Assert.False(data.IsLevelComplete("level-1"));
        Assert.False(data.IsLevelComplete(1));
        // Unknown levels count as complete, by id or by a number with no level, while GetLevelID
        // gives -1 for them.
        Assert.True(data.IsLevelComplete("x"));
        Assert.True(data.IsLevelComplete(9));
        Assert.Equal(-1, data.GetLevelID("x"));
        Assert.Same(data.LevelsDataDic["level-1"], data.GetGameLevelData("level-1"));
        Assert.Null(data.GetGameLevelData("x"));

        data.SetGameLevelData(new GameLevelData(1, "level-1") { CompletionTime = 5 });
        data.SetGameLevelData(new GameLevelData(2, "x"));
        Assert.True(data.IsLevelComplete(1));
        // SetGameLevelData replaces the stored entry whole, so the new entry's lock state wins; an
        // id not already stored is not added.
        Assert.False(data.IsLevelUnlocked("level-1"));
        Assert.False(data.LevelsDataDic.ContainsKey("x"));
        data.UnlockLevel("level-1");
        Assert.True(data.IsLevelUnlocked("level-1"));
        CaptureLog();
        data.UnlockLevel("x");
        // Unlocking an unknown level logs a message instead of adding it.
        Assert.Contains("couldn't find GameLevelData", Log);

        Assert.False(data.IsSkinUnlocked("Ruby"));
        Assert.False(data.IsSkinUnlocked("Gold"));
        data.UnlockSkin("Ruby");
        Assert.True(data.IsSkinUnlocked("Ruby"));
        // Default and Ruby make two unlocked skins; Gold, not in the dictionary, reads as locked.
        Assert.Equal(2, data.UnlockedSkinsCount);
    }

    [Fact]
    public void LevelsAreFoundGivenAStartBrickHiddenAndGivenNewIDs()
    {
        StartGame();
        Levels levels = Levels.Instance;
        LevelData level = levels.GetLevelData("level-1");
        Assert.Same(levels.LevelsData[0], level);
        Assert.Null(levels.GetLevelData("x"));

        Brick brick = Find("LevelContainer/Platform3/Brick0").GetComponent<Brick>();
        levels.SetCurrentStartBrick(brick);
        Assert.Same(brick, level.StartBrick);

        level.UpdateUniqueID();
        string id = level.UniqueID;
        level.UpdateUniqueID();
        // Each UpdateUniqueID call yields a new id.
        Assert.NotEqual(id, level.UniqueID);
        Assert.NotEqual("level-1", id);

        levels.LevelsData.Add(null);
        // A null entry in LevelsData does not stop the other levels being hidden.
        levels.HideAllLevels();
        Assert.False(level.gameObject.activeSelf);
    }
}
