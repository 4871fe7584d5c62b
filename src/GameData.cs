/*
 * Holds one player's saved progress: counters, score, currency, skins and per-level records.
 * Create builds fresh skin and level tables from the SkinsManager and Levels singletons.
 * UpdateSkins and UpdateLevelsDic later reconcile saved tables with those lists. Level records are
 * keyed by unique ID string in LevelsDataDic, and the int-keyed view, counts and joined lists are
 * rebuilt from it on every read. The lock and completion queries read these tables, and
 * AllLevelsUnlocked overrides the per-level locks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class GameData
{
    [SerializeField]
    public bool IsDataInit = false;
    public string UserName = String.Empty;
    public string UserUniqueID = String.Empty;

    public DateTime DateAdded;
    public int TotalGameLaunch;
    public int TotalSceneLoaded;
    public int TotalAttemts;

    public int TotalSessionAttempts;

    public int TotalVideosWatched;
    public int TotalInterstitialWatched;

    public bool AllLevelsUnlocked = false;

    public int Score;
    public int HighScore;
    public int Diamonds;
    public DateTime GiftTime;

    public string SelectedSkin;
    /// <summary>
    /// Counts skin entries whose IsLocked is false, scanning the whole table on every read.
    /// </summary>
    public int UnlockedSkinsCount
    {
        get { return SkinsDic.Where(kv => false == kv.Value.IsLocked).Select(kv => kv.Key.ToString()).ToArray().Length; }
    }

    public string UnlockedSkins
    {
        get { return string.Join(", ", SkinsDic.Where(kv => false == kv.Value.IsLocked).Select(kv => kv.Key.ToString()).ToArray()); }
    }

    public Dictionary<string, SkinData> SkinsDic;

    public int Hints;
    public Dictionary<string, GameLevelData> LevelsDataDic;

    /// <summary>
    /// Rebuilt on each read by re-keying LevelsDataDic values on LevelID; ToDictionary throws if
    /// two records share a LevelID.
    /// </summary>
    public Dictionary<int, GameLevelData> LevelsDataDicID
    {
        get { return LevelsDataDic.ToDictionary(x => x.Value.LevelID, x => x.Value); }
    }

    public int UnlockedLevelsByReward;
    public GameLevelData LastLevelPlayed;

    public int UnlockedLevelsCount
    {
        get { return LevelsDataDic.Where(kv => false == kv.Value.IsLocked).Select(kv => kv.Value.LevelID.ToString()).ToArray().Length; }
    }

    public string UnlockedLevels
    {
        get { return string.Join(", ", LevelsDataDic.Where(kv => false == kv.Value.IsLocked).Select(kv => kv.Value.LevelID.ToString()).ToArray()); }
    }

    /// <summary>
    /// Starts as an ID-0 record with an empty unique ID rather than null.
    /// </summary>
    public GameLevelData LastCompletedLevel = new GameLevelData( 0, string.Empty );

    /// <summary>
    /// Sets up first-launch data. Each skin from SkinsUI has IsLocked set to true on its SkinData
    /// before being stored under its SkinType, except index 0, which is unlocked and selected.
    /// Dictionary.Add throws if two skins share a SkinType.
    /// </summary>
    public void Create()
    {
        IsDataInit = true;
        UserUniqueID = SystemInfo.deviceUniqueIdentifier;

        DateAdded = System.DateTime.Now;

        AllLevelsUnlocked = false;

        SkinsDic = new Dictionary<string, SkinData>();
        for ( int i = 0; i < Singleton<SkinsManager>.Instance.SkinsUI.Count; i++ )
        {
            Skin skin = Singleton<SkinsManager>.Instance.SkinsUI[ i ];
            skin.SkinData.IsLocked = true;

            if ( i == 0 )
            {
                skin.SkinData.IsLocked = false;
                SelectedSkin = skin.SkinData.SkinType;
            }

            SkinsDic.Add( skin.SkinData.SkinType, skin.SkinData );
        }

        Hints = 0;

        LevelsDataDic = new Dictionary<string, GameLevelData>();
        // Each record takes Number, UniqueID and UnlockVideos from the Levels list. Only index 0
        // is unlocked and becomes LastLevelPlayed; the rest keep the default IsLocked true. Add
        // throws on a repeated UniqueID.
        for ( int i = 0; i < Singleton<Levels>.Instance.LevelsData.Count; i++ )
        {
            LevelData levelData = Singleton<Levels>.Instance.LevelsData[ i ];
            GameLevelData gameLevelData = new GameLevelData(levelData.Number, levelData.UniqueID, levelData.UnlockVideos);

            if ( i == 0 )
            {
                gameLevelData.IsLocked = false;
                LastLevelPlayed = gameLevelData;
            }

            LevelsDataDic.Add( levelData.UniqueID, gameLevelData );
        }
    }

    /// <summary>
    /// Runs only when the saved table has fewer entries than SkinsUI. It then adds each missing
    /// SkinType as locked and leaves existing entries and their lock state as they are.
    /// </summary>
    public void UpdateSkins()
    {
        if ( SkinsDic.Count < Singleton<SkinsManager>.Instance.SkinsUI.Count )
        {
            Debug.LogError( string.Format( "Need to update SkinsDic, SkinsUI: {0}  SkinsDic: {1}", Singleton<SkinsManager>.Instance.SkinsUI.Count, SkinsDic.Count ) );
            for ( int i = 0; i < Singleton<SkinsManager>.Instance.SkinsUI.Count; i++ )
            {
                Skin skin = Singleton<SkinsManager>.Instance.SkinsUI[ i ];
                if ( false == SkinsDic.ContainsKey( skin.SkinData.SkinType ) )
                {
                    skin.SkinData.IsLocked = true;
                    SkinsDic.Add( skin.SkinData.SkinType, skin.SkinData );
                }
            }
        }
    }

    /// <summary>
    /// Reconciles saved level records with the current Levels list. Existing records get LevelID
    /// refreshed from Number. A new level is unlocked only if the level just before it was already
    /// saved and is complete. Example: A is saved and complete while B and C are new, so B is
    /// unlocked and C stays locked, because isLocked resets to true after each new entry.
    /// </summary>
    public void UpdateLevelsDic()
    {
        List<LevelData> levelsDataList = Singleton<Levels>.Instance.LevelsData;

        // Starts true, so a new level at index 0 is added locked.
        bool isLocked = true;

        for ( int i = 0; i < levelsDataList.Count; i++ )
        {
            LevelData levelData = levelsDataList[ i ];
            if ( LevelsDataDic.ContainsKey( levelData.UniqueID ) )
            {
                LevelsDataDic[ levelData.UniqueID ].LevelID = levelData.Number;
                isLocked = !IsLevelComplete( levelData.UniqueID );
            }
            else
            {
                GameLevelData gameLevelData = new GameLevelData( levelData.Number, levelData.UniqueID );
                gameLevelData.IsLocked = isLocked;

                LevelsDataDic.Add( levelData.UniqueID, gameLevelData );

                isLocked = true;
            }
        }

        // Records whose key is no longer in the Levels list are dropped here.
        var uniqueListIDs = levelsDataList.Select( levelData => levelData.UniqueID ).ToList();

        LevelsDataDic = LevelsDataDic.Where( gameLevelDataKvPair => uniqueListIDs.Contains( gameLevelDataKvPair.Key ) ).ToDictionary( dicItem => dicItem.Key, dicItem => dicItem.Value );
    }

    /// <summary>
    /// AllLevelsUnlocked wins; otherwise the stored flag decides, and an unknown ID reads as
    /// locked.
    /// </summary>
    public bool IsLevelUnlocked( string i_UniqueLevelID )
    {
        bool unlocked = AllLevelsUnlocked;
        if ( unlocked )
        {
            return true;
        }

        GameLevelData levelData;
        LevelsDataDic.TryGetValue( i_UniqueLevelID, out levelData );
        if ( levelData != null )
        {
            unlocked = !levelData.IsLocked;
        }

        return unlocked;
    }

    /// <summary>
    /// Logs an error rather than adding a record when the ID is unknown.
    /// </summary>
    public void UnlockLevel( string i_UniqueLevelID )
    {
        GameLevelData levelData;
        LevelsDataDic.TryGetValue( i_UniqueLevelID, out levelData );
        if ( levelData != null )
        {
            levelData.IsLocked = false;
        }
        else
        {
            Debug.LogError( "Error in UnlockLevel(): couldn't find GameLevelData" );
        }
    }

    /// <summary>
    /// A level counts as complete when CompletionTime is above zero; an ID with no record also
    /// counts as complete.
    /// </summary>
    public bool IsLevelComplete( int i_LevelID )
    {
        Dictionary<int, GameLevelData> levelsDataDicID = LevelsDataDicID;
        return levelsDataDicID.ContainsKey( i_LevelID ) ? levelsDataDicID[ i_LevelID ].CompletionTime > 0 : true;
    }

    /// <summary>
    /// Same rule keyed by unique ID, without building the int-keyed dictionary.
    /// </summary>
    public bool IsLevelComplete( string i_UniqueLevelID )
    {
        return LevelsDataDic.ContainsKey( i_UniqueLevelID ) ? LevelsDataDic[ i_UniqueLevelID ].CompletionTime > 0 : true;
    }

    /// <summary>
    /// Returns -1 for an unknown ID.
    /// </summary>
    public int GetLevelID( string i_UniqueLevelID )
    {
        return LevelsDataDic.ContainsKey( i_UniqueLevelID ) ? LevelsDataDic[ i_UniqueLevelID ].LevelID : -1;
    }

    /// <summary>
    /// Returns null for an unknown ID.
    /// </summary>
    public GameLevelData GetGameLevelData( string i_UniqueLevelID )
    {
        return LevelsDataDic.ContainsKey( i_UniqueLevelID ) ? LevelsDataDic[ i_UniqueLevelID ] : null;
    }

    /// <summary>
    /// Replaces a record only if its LevelUniqueID is already a key; otherwise nothing is added.
    /// </summary>
    public void SetGameLevelData( GameLevelData i_GameLevelData )
    {
        if ( LevelsDataDic.ContainsKey(  i_GameLevelData.LevelUniqueID ) )
        {
            LevelsDataDic[ i_GameLevelData.LevelUniqueID ] = i_GameLevelData;
        }
    }

    /// <summary>
    /// Unknown skin names read as locked.
    /// </summary>
    public bool IsSkinUnlocked( string i_Skin )
    {
        bool unlocked = false;

        SkinData skinData;
        SkinsDic.TryGetValue( i_Skin, out skinData );
        if ( skinData != null )
        {
            unlocked = !skinData.IsLocked;
        }

        return unlocked;
    }

    /// <summary>
    /// Clears IsLocked on the stored SkinData for that name.
    /// </summary>
    public void UnlockSkin( string i_Skin )
    {
        SkinData skinData;
        SkinsDic.TryGetValue( i_Skin, out skinData );

        skinData.IsLocked = false;
    }
}
