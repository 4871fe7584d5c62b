/*
 * Shared string keys for animation IDs, object tags, manager names, and the scene name that
 * GameLoader loads.
 */
using UnityEngine;

public class Constants
{
    public const string k_FallId = "Fall";
    public const string k_JumpId = "Jump";
    public const string k_CameraTag = "MainCamera";
    public const string k_PlayerTag = "Player";
    public const string k_LevelManager = "LevelManager";
    public const string k_GAv4 = "GAv4";
    public const string k_Managers = "Managers";
    public const string k_MainScene = "Game";
}
