/*
 * Holds one row of bricks and the spawns placed on it. PlatformManager picks free bricks with
 * GetRandomBrick and attaches spawns with SetSpawn. When the platform is recycled it calls Clear,
 * which frees every brick, forgets the spawns and re-enables the player-parent collider.
 */
using UnityEngine;
using System.Collections.Generic;

public class Platform : MonoBehaviour
{
    public Brick[] Bricks;
    public Transform SpawnsParent;

    [Tooltip("Spikes Only")]
    private int Level1 = 10;
    [Tooltip("MovingBrick and Spikes")]
    private int Level2 = 30;



    public SetPlayerParentCollider SetPlayerParentCollider;
    public List<Spawn> Spawns = new List<Spawn>();

    /// <summary>
    /// True when any attached spawn is a SpikeRow.
    /// </summary>
    public bool IsSpikeRow()
    {
        bool isSpikeRow = false;

        foreach (Spawn spawn in Spawns)
        {
            if (spawn is SpikeRow)
            {
                isSpikeRow = true;            
            }
        }

        return isSpikeRow;
    }

    private int m_PlayerScore
    {
        get
        {
          return Singleton<DataManager>.Instance.GameData.Score;
        }
    }

    private void Awake()
    {
        if (SetPlayerParentCollider == null)
        {
            SetPlayerParentCollider = GetComponentInChildren<SetPlayerParentCollider>();
        }

        if (SpawnsParent == null)
        {
            SpawnsParent = gameObject.FindObject("Spawns").transform;
        }
    }

    public Brick GetRandomBrick(bool i_IncludeEdges = true)
    {
        int includeEdges = i_IncludeEdges ? 1 : 0;
        // The integer Random.Range excludes its maximum. With edges, every index is possible;
        // without them, the first and last are skipped, so five bricks give 0–4 or 1–3.
        int randomIndex = Random.Range(1 - includeEdges, Bricks.Length - 1 + includeEdges);

        while (Bricks[randomIndex].IsSpawned)
        {
            randomIndex = Random.Range(1 - includeEdges, Bricks.Length - 1 + includeEdges);
        }

        // Marking the brick keeps later picks off it until Clear.
        Bricks[randomIndex].IsSpawned = true;

        return Bricks[randomIndex];
    }

    public void SetSpawn(Spawn i_Spawn, Brick i_Brick = null)
    {
        i_Spawn.transform.SetParent(SpawnsParent);
        // A spawn without a brick, such as a centered one, sits at the platform's own position.
        i_Spawn.transform.position = i_Brick != null ? i_Brick.transform.position : transform.position;
        i_Spawn.gameObject.SetActive(true);
        Spawns.Add(i_Spawn);
    }

    public void Clear()
    {
        foreach (Brick brick in Bricks)
        {
            brick.IsSpawned = false;
        }

        Spawns.Clear();
        SetPlayerParentCollider.BoxCollider.enabled = true;
    }
}
