/*
 * Advances the level one platform at a time, starting at the first Down input. Each cycle drops
 * the platform at m_Index and raises the most recently recycled one to the surface. When the drop
 * finishes, LevelContainer shifts by (-1, 1, 0). When that shift completes, the dropped platform
 * moves to the far end and PlatformManager refills it, and the next cycle starts. The shift gets
 * faster with every cycle.
 */
using UnityEngine;
using DG.Tweening;

public class MySequence : MonoBehaviour
{
    public float PlatformDuration = 0.35f;
    public Ease EaseOut = Ease.InQuad;
    public Ease EaseIn = Ease.OutQuad;
    public float PlatformYOffset = -10.0f;
    public float PlatformYOffsetSurface = 7.0f;
    public float PlatformsSyncDuration = 0.35f;
    public Vector2 PlatformSyncDurationMinMax = new Vector2(0.1f, 0.15f); // x=min y=max
    public Vector2 PlatformsSyncSpeedUpMinMax = new Vector2(0.1f, 0.005f);

    [Header("Platforms")]
    public GameObject LevelContainer;
    public Platform[] Platforms;
    private Sequence m_Sequence;    
    private int m_Index;
    private Platform m_LastPlatform;
    private Vector3 m_LastPlatformPosition;
    private Vector3 m_OrginalContainerPosition;

    [Header("Platforms Container")]
    public PlatformManager PlatformManager;
    [ShowOnly]
    public float PlatformSyncDurationMin;
    [ShowOnly]
    public float PlatformsSyncSpeedUp;
    public float Delay;

    private bool m_FirstInput = true;
        
    
    protected void OnEnable()
    {
      SignalProvider.OnInputReceived += OnInputReceived;
    }

    protected void OnDisable()
    {
      SignalProvider.OnInputReceived -= OnInputReceived;
    }

    /// <summary>
    /// Only the first Down input starts the cycle; later inputs are ignored here.
    /// </summary>
    private void OnInputReceived(Enums.eDirection i_CubeDirection)
    {
        if (m_FirstInput && i_CubeDirection == Enums.eDirection.Down)
        {
          m_FirstInput = false;
          Init();
        }
    }

    public void Init()
    {
        // Both limits come from the y components, so with the defaults the floor is 0.15 s and
        // each cycle is 0.005 s shorter.
        PlatformSyncDurationMin = PlatformSyncDurationMinMax.y;
        PlatformsSyncSpeedUp = PlatformsSyncSpeedUpMinMax.y;
        m_OrginalContainerPosition = LevelContainer.transform.position;
        // Needs a non-empty Platforms array; its last element is taken as the platform at the far
        // end.
        m_LastPlatform = Platforms[Platforms.Length - 1];
        m_LastPlatformPosition = Platforms[Platforms.Length - 1].transform.position;

        TweenPlatforms();
    }

    public void TweenPlatforms()
    {
        // Wrapping the index reuses the platforms in a loop.
        if (m_Index >= Platforms.Length)
        {
          m_Index = 0;
        }

        MovePlatformDown(PlatformDuration, Delay);
        MovePlatformUp(PlatformDuration, Delay);
    }

    public void MovePlatformDown(float i_Duration, float i_Delay)
    {
        if (Platforms[m_Index] != null)
        {
            // Rotates PlatformsOrder once per dropped platform by moving its first entry to the
            // end.
            PlatformManager.PlatformsOrder.Add(PlatformManager.PlatformsOrder[0]);
            PlatformManager.PlatformsOrder.RemoveAt(0);

            Platforms[m_Index].transform.DOMoveY(PlatformYOffset, i_Duration)
                             .SetDelay(i_Delay)
                             .SetEase(EaseOut)
                             .OnComplete(SyncLevelContainer);
        }
    }

    public void MovePlatformUp(float i_Duration, float i_Delay)
    {
        if (m_LastPlatform != null)
        {
            // SetRelative makes this a rise of PlatformYOffsetSurface from the current height,
            // unlike the absolute drop to PlatformYOffset.
            m_LastPlatform.transform.DOMoveY(PlatformYOffsetSurface, i_Duration)
                                    .SetRelative()
                                    .SetDelay(i_Delay)
                                    .SetEase(EaseIn);
        }
    }

    public void SyncLevelContainer()
    {
        LevelContainer.transform.DOLocalMove(LevelContainer.transform.localPosition + new Vector3(-1.0f, 1.0f, 0.0f), 
                                             PlatformsSyncDuration)
                                             .SetEase(EaseIn)
                                             .OnComplete(UpdateLastPlatformPosition);        
        
        // Shortens the next shift by PlatformsSyncSpeedUp, clamped between PlatformSyncDurationMin
        // and 1. With the defaults, 0.35 becomes 0.345, then 0.34, and stops at 0.15.
        PlatformsSyncDuration = Mathf.Clamp(PlatformsSyncDuration - PlatformsSyncSpeedUp, PlatformSyncDurationMin, 1.0f);
    }

    public void UpdateLastPlatformPosition()
    {
        // The recycled platform takes the x and z recorded for the previous far-end platform, at
        // the lowered height. Its position is recorded for the next cycle, and the next
        // MovePlatformUp lifts it.
        Platforms[m_Index].transform.position = new Vector3(m_LastPlatformPosition.x ,PlatformYOffset, m_LastPlatformPosition.z);
        m_LastPlatform = Platforms[m_Index];
        m_LastPlatformPosition = m_LastPlatform.transform.position;
        PlatformManager.OnPlatformReposition(m_LastPlatform);
        m_Index++;

        TweenPlatforms();
    }
}
