/*
 * Serializable value that holds a target position, an AxisBool vector and a DestinationType, so
 * all three can be edited in the Inspector. The constructor sets those three and always clears
 * IsRelative.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Assertions;

[System.Serializable]
public class Destination
{
    [SerializeField]
    public Vector3 Position;
    [SerializeField]
    public Vector3 AxisBool;
    [SerializeField]
    public DestinationType DestinationType;
    [SerializeField, Tooltip("Setting this will enable to subtract position/scale from the target over and over again")]
    public bool IsRelative;

    /// <summary>
    /// DestinationType defaults to Position, which is that enum's only member.
    /// </summary>
    public Destination(Vector3 i_DestinationPosition, Vector3 i_AxisBool, DestinationType i_DestinationType = DestinationType.Position)
    {
        Position = i_DestinationPosition;
        AxisBool = i_AxisBool;
        DestinationType = i_DestinationType;
        IsRelative = false;
    }
}
