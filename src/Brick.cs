/*
 * Marks an object as a brick and records whether it was spawned.
 */
using UnityEngine;

public class Brick : MonoBehaviour
{
    public bool IsSpawned = false;
}
