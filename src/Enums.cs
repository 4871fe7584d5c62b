/*
 * Groups game-wide enums as nested types of a MonoBehaviour, referenced as Enums.X, and declares a
 * few top-level enums beside it. Only eTriggerActions is a flags type. It gives each member its
 * own bit, so several actions can be OR-ed into one value and tested with a bitwise AND.
 */
using UnityEngine;
using DG.Tweening;

public class Enums : MonoBehaviour
{
    [SerializeField]
    public enum Layers
    {
        Platform,
        Trigger,
        NoPhysics
    }
    [SerializeField]
    public enum Tags
    {
        Player, 
        Shadows
    }
    [SerializeField]
    public enum eDirection
    {
        None,
        Left,
        Forward,
        Right,
        Back,
        Up,
        Down,
        Null, 
        Jump
    }
    [SerializeField]
    public enum ActionType
    {
        /// <summary>
        /// Explicit values pin each action to the integer that Unity stores for a serialized enum
        /// field, so reordering members keeps saved data mapped to the same action.
        /// </summary>
        FlyTo=0,
        Spawn=1,
        Move=2,
        ShakeCamera=3,
    }
    [SerializeField]
    public enum eRewindModes
    {
        TimeOrTarget,
        Target,
        RewindTargetOnly,
        RewindTriggerOnly,
        Exit,
        None,
    }
    [SerializeField]
    public enum eMovementType
    {
        Move,
        Rotate,
        Jump,
        JumpRotate
    }

    [SerializeField]
    public enum eCharacterType
    {
        Player,
        Obstacle
    }
    [SerializeField]
    public enum eTriggerState
    {
        On,
        Off
    }
    [SerializeField]
    public enum eInteractType
    {
        Enter,
        Exit,
        Manual,
    }

    /// <summary>
    /// Bits: MovePlatform 1, Rotate 2, MoveObstacle 4, then 8 and 16. MovePlatform | MoveObstacle
    /// is 5, and None (0) is the empty set.
    /// </summary>
    [System.FlagsAttribute]
    public enum eTriggerActions
    {
        None = 0,
        MovePlatform = 1 << 0,
        Rotate = 1 << 1,
        MoveObstacle = 1 << 2,
        New4 = 1 << 3,
        New5 = 1 << 4,
    }
}

public enum eSpawnProperties
{
    RandomBrick,
    Centered
}

public enum eSide
{
    Left,
    Right
}

public enum Swipe
{
    None,
    UpLeft,
    UpRight,
    DownLeft,
    DownRight
}

public enum DestinationType
{
    Position
}
