/*
 * Serializable level entry whose copy constructor shares the same container and start brick
 * references.
 */
using System;
using UnityEngine;

[Serializable]
public class Level
{
    public int Number;
    public GameObject LevelContainer;
    public Brick StartBrick;

    public Level( Level i_Level )
    {
        Number = i_Level.Number;
        LevelContainer = i_Level.LevelContainer;
        StartBrick = i_Level.StartBrick;
    }
}
