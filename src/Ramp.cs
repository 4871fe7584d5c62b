/*
 * Pooled ramp. When the player enters, it plays a click and lifts itself to local y 0.5 over
 * Duration. It then calls RampJump on the player's BallPlayer so the next jump is doubled, and
 * plays the double-jump sound.
 */
using DG.Tweening;
using UnityEngine;

public class Ramp : Spawn
{
    public static string sr_SpawnName = "Ramp";

    public Ease Ease;
    public Ease SlowMotionEase;
    public float Duration = 0.1f;
    public float SlowMotion = 0.5f;


    public Ramp()
    {
        SpawnName = sr_SpawnName;
    }

    protected void OnTriggerEnter(Collider i_Other)
    {
        if (i_Other.tag.Equals(Constants.k_PlayerTag))
        {
            Singleton<SoundManager>.Instance.PlayTriggerClickSound();
            transform.DOLocalMoveY(0.5f, Duration).SetEase(Ease);
            i_Other.GetComponentInParent<BallPlayer>().RampJump();
            Singleton<SoundManager>.Instance.PlayDoubleJumpSound();
        }
    }
}
