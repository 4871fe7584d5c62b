/*
 * Saved per-level record of lock state, completion time, attempts and video-unlock progress. The
 * two-argument constructor sets UnlockVideos to 5, while the three-argument one takes it as a
 * parameter. Every constructor leaves IsLocked true.
 */
using System;
using UnityEngine;

[Serializable]
public class GameLevelData
{
    public int LevelID;
    public int CompletionTime = 0;
    public int Attempts = 0;
    public int UnlockVideos = 0;
    public int UnlockVideosWatched = 0;
    public string LevelUniqueID = string.Empty;
    public bool IsLocked = true;

    public GameLevelData()
    {
    }

    public GameLevelData( int i_LevelID, string i_LevelUniqueID )
    {
        LevelID = i_LevelID;
        LevelUniqueID = i_LevelUniqueID;

        UnlockVideos = 5;
        UnlockVideosWatched = 0;
    }

    public GameLevelData( int i_LevelID, string i_LevelUniqueID, int i_UnlockVideos )
    {
        LevelID = i_LevelID;
        LevelUniqueID = i_LevelUniqueID;

        UnlockVideos = i_UnlockVideos;
        UnlockVideosWatched = 0;
    }
}
