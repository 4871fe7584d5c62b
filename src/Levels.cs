/*
 * Level objects each carry a number, a start brick and a generated ID, and a singleton list of
 * them lets callers look a level up by that ID, set the start brick of the selected level, or
 * deactivate every level object at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelData : MonoBehaviour
{
    public int Number;
    public Brick StartBrick;
    /// <summary>
    /// The ID is generated when the component is created; UpdateUniqueID replaces it with a fresh
    /// hash.
    /// </summary>
    public string UniqueID = ExtensionMethods.GetUniqueHash();
    public int UnlockVideos = 5;

    public void UpdateUniqueID()
    {
        UniqueID = ExtensionMethods.GetUniqueHash();
    }
}

public class Levels : Singleton<Levels>
{
    public List<LevelData> LevelsData;

    [HideInInspector]
    public int SelectedLevel;

    public void SetCurrentStartBrick(Brick i_Brick)
    {
        // SelectedLevel indexes LevelsData directly, so a value outside the list throws.
        LevelsData[SelectedLevel].StartBrick = i_Brick;
    }

    public LevelData GetLevelData(string i_UniqueLevelID)
    {
        // Returns the first entry whose ID matches, or null when none does.
        return LevelsData.Find(levelData => levelData.UniqueID == i_UniqueLevelID);
    }

    public void HideAllLevels()
    {
        foreach (var levelData in LevelsData)
        {
            // Null entries in the list are skipped rather than throwing.
            if (levelData != null)
                levelData.gameObject.SetActive(false);
        }
    }
}
