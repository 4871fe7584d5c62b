/*
 * Spawn subtype whose constructor sets its SpawnName to "SpikeRow" and sets PlaceWholeLine.
 */
using UnityEngine;

public class SpikeRow : Spawn
{
    public static string sr_SpawnName = "SpikeRow";

    public SpikeRow()
    {
        SpawnName = sr_SpawnName;
        PlaceWholeLine = true;
    }
}
