/*
 * Base for pooled level items; subclasses set SpawnName in their constructors and may override
 * Reset.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
    public bool PlaceWholeLine;
    public bool IncludeEdges = true;
    public eSpawnProperties SpawnProperties = eSpawnProperties.RandomBrick;
    [System.NonSerialized]
    public string SpawnName = "None";

    public virtual void Reset()
    {

    }
}
