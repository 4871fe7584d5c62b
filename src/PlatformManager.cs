/*
 * Fills each recycled platform from per-type pools of spawns. OnPlatformReposition sets difficulty
 * from the score, returns the platform's old spawns to their pools, refills the look-ahead queue
 * when it is empty and places the next queued entries. The queue holds spawns and null gaps in
 * order, so a pattern spanning several platforms is laid out over successive platforms; a null
 * leaves its platform empty.
 */
using UnityEngine;
using System.Collections.Generic;



public class PlatformManager : Singleton<PlatformManager>
{

    public Platform[] Platforms;
    

    public List<Spawn> RampList = new List<Spawn>();
    public List<Spawn> SpikeRowList = new List<Spawn>();
    public List<Spawn> SpikeList = new List<Spawn>();
    public List<Spawn> MovingSpikeList = new List<Spawn>();
    public List<Spawn> DiamondList = new List<Spawn>();
    /// <summary>
    /// Maps each SpawnName to its pool list, so a returned spawn goes back to the right pool.
    /// </summary>
    private Dictionary<string, List<Spawn>> m_SpawnsListMap = new Dictionary<string, List<Spawn>>();

    public List<Platform> PlatformsOrder = new List<Platform>();
    public List<Spawn> QueueSpawns = new List<Spawn>();

    private int m_DiamondsRatio = 3;
    private int m_SpikesRatio = 3;
    private int m_RampRatio = 3;
    private int m_MovingSpikeRatio = 3;
    private int m_NumberOfSpawnsPerPlatform = 1;

    [Header("Levels")]
    public int Level1 = 10;
    public int Level2 = 20;
    public int Level3 = 40;

    public override void Awake()
    {
        base.Awake();

        m_SpawnsListMap.Add(Ramp.sr_SpawnName, RampList);
        m_SpawnsListMap.Add(SpikeRow.sr_SpawnName, SpikeRowList);
        m_SpawnsListMap.Add(Spike.sr_SpawnName, SpikeList);
        m_SpawnsListMap.Add(MovingSpike.sr_SpawnName, MovingSpikeList);
        m_SpawnsListMap.Add(Diamond.sr_SpawnName, DiamondList);

        // Important - Queue should have 3 item!!
        QueueSpawns.Add(null);
        QueueSpawns.Add(null);
        QueueSpawns.Add(null);
    }

    void Start ()
    {
        // Populates every platform once at startup.
        foreach (Platform platform in Platforms)
        {
            OnPlatformReposition(platform);
        }
    }

    private void setDifficulty()
    {
        int playerScore = Singleton<DataManager>.Instance.GameData.Score;

        // A ratio gives a 1-in-ratio chance, because randomizeQueueSpawns tests Random.Range(0,
        // ratio) == 1; a ratio of 0 or 1 always yields 0 and never selects. So below Level1,
        // spikes are 1 in 4, and ramps and moving spikes never appear.
        if (playerScore < Level1)
        {
            m_SpikesRatio = 4;
            m_DiamondsRatio = 3;
            m_RampRatio = 0;
            m_MovingSpikeRatio = 0;
            m_NumberOfSpawnsPerPlatform = 1;
        }
        else if (playerScore < Level2)
        {
            m_SpikesRatio = 3;
            m_DiamondsRatio = 3;
            m_RampRatio = 4;
            m_MovingSpikeRatio = 0;
            m_NumberOfSpawnsPerPlatform = 1;
        }
        else if (playerScore >= Level3)
        {
            m_SpikesRatio = 3;
            m_DiamondsRatio = 3;
            m_RampRatio = 3;
            m_MovingSpikeRatio = 3;
            // From Level3 up, two spawns may share a platform.
            m_NumberOfSpawnsPerPlatform = 2;

        }
    }

    public void OnPlatformReposition(Platform i_Platform)
    {
        setDifficulty();
        clearPlatformSpawns(i_Platform);

        if (QueueSpawns.Count == 0)
        {
            randomizeQueueSpawns();
        }

        placeSpawns(i_Platform, m_NumberOfSpawnsPerPlatform);
    }

    private void clearPlatformSpawns(Platform i_Platform)
    {
        if (i_Platform.Spawns.Count > 0)
        {
            foreach (Spawn spawn in i_Platform.Spawns)
            {
                if (spawn != null)
                {
                    // A known spawn is reset and returned to its pool, while an unknown name is
                    // only logged; in both cases the object is deactivated.
                    if (m_SpawnsListMap.ContainsKey(spawn.SpawnName))
                    {
                        spawn.Reset();
                        m_SpawnsListMap[spawn.SpawnName].Add(spawn);
                    }
                    else
                    {
                      Debug.LogError(string.Format("SpawnsListMap error: {0} doesn't exists", spawn.SpawnName));
                    }

                    spawn.gameObject.SetActive(false);
                }
            }
        }

        i_Platform.Clear();
    }

    private void randomizeQueueSpawns()
    {
        // The diamond roll is independent, and after it at most one of the three patterns below is
        // queued. Each spawn leaves its pool when queued, so it cannot be queued twice.
        if (DiamondList.Count > 0 && Random.Range(0, m_DiamondsRatio) == 1)
        {
            QueueSpawns.Add(DiamondList[0]);
            DiamondList.RemoveAt(0);
        }

        if (SpikeList.Count > 0 && Random.Range(0, m_SpikesRatio) == 1) // Spikes
        {
            QueueSpawns.Add(SpikeList[0]);
            SpikeList.RemoveAt(0);
        }
        else if (RampList.Count > 0 && SpikeRowList.Count > 0 && Random.Range(0, m_RampRatio) == 1) // Ramp + SpikeRow
        {
            QueueSpawns.Add(RampList[0]);
            RampList.RemoveAt(0);
            // A ramp is followed by a centered spike row on the next platform and an empty
            // platform after that.
            SpikeRowList[0].SpawnProperties = eSpawnProperties.Centered;
            QueueSpawns.Add(SpikeRowList[0]);
            SpikeRowList.RemoveAt(0);
            QueueSpawns.Add(null);
        }
        else if (MovingSpikeList.Count > 0 && Random.Range(0, m_MovingSpikeRatio) == 1)
        {
            // The moving spike avoids the edge bricks and is followed by an empty platform.
            MovingSpikeList[0].IncludeEdges = false;
            QueueSpawns.Add(MovingSpikeList[0]);
            MovingSpikeList.RemoveAt(0);
            QueueSpawns.Add(null);
        }
    }

    private void placeSpawns(Platform i_Platform, int i_NumberPerRow = 1)
    {
        // The first queued entry is always consumed, even a null one, which leaves the platform
        // empty.
        if (QueueSpawns.Count > 0)
        {
            Spawn(QueueSpawns[0], i_Platform);
            QueueSpawns.RemoveAt(0);
        }

        for (int i = 0; i < i_NumberPerRow - 1; i++)
        {
            if (QueueSpawns.Count > 0)
            {
                Spawn spawn = QueueSpawns[0];
                // Extra spawns stop at a gap or at a PlaceWholeLine spawn, which is left for the
                // next platform. With two per row, a queue of [Diamond, Spike] puts both here,
                // while [Diamond, null] places only the diamond.
                if (spawn == null || (spawn != null && spawn.PlaceWholeLine))
                {
                    break;
                }
                else
                {
                    QueueSpawns.RemoveAt(0);
                    Spawn(spawn, i_Platform);
                }
            }
        }
    }

    public void Spawn(Spawn i_Spawn, Platform i_Platform, Brick i_Brick = null)
    {
        if (i_Spawn != null && i_Platform != null)
        {
            // A RandomBrick spawn takes a free random brick. Others use i_Brick, and a null
            // i_Brick places them at the platform's position.
            Brick brick = i_Spawn.SpawnProperties == eSpawnProperties.RandomBrick ?
                          i_Platform.GetRandomBrick(i_Spawn.IncludeEdges) : i_Brick;

            i_Platform.SetSpawn(i_Spawn, brick);
        }
    }

    public Platform GetNextPlatform(Platform i_PrevPlatform)
    {
        int i = 2; int prevIndex = 0;
        foreach (Platform platform in Platforms)
        {
            if (platform == i_PrevPlatform)
            {
                prevIndex = i;
            }
            i++;
        }

        int nextIndex = (prevIndex + 3) % Platforms.Length;

        return Platforms[nextIndex];
    }
}
