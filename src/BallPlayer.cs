/*
 * Drives the player ball in a chained jump loop. Up and Down inputs are queued as sideways moves,
 * and Update plays them one tween at a time whenever the ball has landed, then starts the next
 * jump once the queue is empty. IsJumpAllowed and m_IsMovementAllowed act as gates: a jump tween
 * clears the first until landing and a move tween clears the second until it finishes, so moves
 * and jumps never overlap. A ramp calls RampJump to make the next jump twice as long with a brief
 * slow motion, and KillPlayer or ResetPlayer end or restart the loop.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BallPlayer : MonoBehaviour
{
    public bool GodMode;
    public bool AutoRolling;
    public float JumpPower = 2.0f;
    public float JumpDuration = 0.4f;
    public Ease JumpEase =  Ease.Linear;
    public float RotateDuration = 0.4f;
    public Ease RotateEase = Ease.Linear;
    public float MoveDuration = 0.35f;
    public bool RotateToSides = true;
    public BoxCollider BoxCollider;
    public Vector3 Axis1, Axis2;
    public SetPlayerParentCollider Monitor;
    public GameObject[] Skins;
    public bool IsDoubleJump = false;
    public Platform PlatformLanaded;
    public PlayerLanded PlayerLanded;
    public ParticleSystem Explosion;

    private float m_ZOffset;
    private float m_OrginalJumpPower;
    private Vector3 m_Axis;
    public Vector3 PrevPosition;
    [SerializeField]
    private List<Enums.eDirection> m_PendingInput = new List<Enums.eDirection>();
    private Enums.eDirection m_PrevInput = Enums.eDirection.Null;
    private bool m_IsMovementAllowed = true;
    [System.NonSerialized]
    public bool IsJumpAllowed = false; // conditional jumps execution
    private bool m_IsInputListeningAllowed = true;
    private const int k_MovementCountDuringJump = 2;
    /// <summary>
    /// Moves still accepted before the next jump. Each Up or Down spends one, and Update refills it
    /// to k_MovementCountDuringJump just before jumping.
    /// </summary>
    private int m_MovementCountDuringJump = k_MovementCountDuringJump;

    void Start ()
    {
      if (BoxCollider == null)
      {
          BoxCollider = GetComponent<BoxCollider>();            
        }
        m_Axis = Axis1;
      m_ZOffset = transform.localPosition.z;
      m_OrginalJumpPower = JumpPower;
    }

    protected void OnEnable()
    {
      SignalProvider.OnInputReceived += OnInputReceived;
    }

    protected void OnDisable()
    {
      SignalProvider.OnInputReceived -= OnInputReceived;
    }

    /// <summary>
    /// Stops the transform's tweens without completing them, turns the collider off so no further
    /// triggers fire, and shrinks the ball to nothing in 0.075 s. The camera shakes once the shrink
    /// is done, and the game ends 0.6 s after the call.
    /// </summary>
    public void KillPlayer()
    {
        DOTween.Kill(transform, false);
        BoxCollider.enabled = false;
        transform.DOScale(Vector3.zero, 0.075f);

        if (Explosion != null)
        {
          Explosion.gameObject.SetActive(true);
        }

        Singleton<SoundManager>.Instance.PlayPlayerExplosionSound();
        DOVirtual.DelayedCall(0.075f, () => 
        {
          Singleton<GameManager>.Instance.Camera.DOShakePosition(0.5f, 3.0f, 12, 90.0f);
        });

        DOVirtual.DelayedCall(0.6f, () => 
        {
          Singleton<GameManager>.Instance.GameOver();
        });        
    }

    /// <summary>
    /// Stops the tweens, hides the landing marker at zero scale, and restores rotation, scale,
    /// collider, move queue and move budget. IsJumpAllowed stays false, so the loop waits for a
    /// Jump input.
    /// </summary>
    public void ResetPlayer()
    {
        DOTween.Kill(transform, false);
        if (PlayerLanded != null)
        {
            PlayerLanded.transform.DOKill();
            PlayerLanded.transform.localScale = Vector3.zero;
        }

        transform.rotation = Quaternion.identity;
        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        BoxCollider.enabled = true;
        if (Explosion != null)
        {
          Explosion.gameObject.SetActive(false);
        }
        IsJumpAllowed = false;
        m_IsMovementAllowed = true;
        m_PendingInput.Clear();
        m_MovementCountDuringJump = k_MovementCountDuringJump;
    }

    private void clearMonitor()
    {
      if (Monitor != null)
      {
          Monitor.BoxCollider.enabled = false;
          Monitor.Player = null;
          Monitor = null;
      }
    }

    public void OnInputReceived(Enums.eDirection i_CubeDirection)
    {
        OnInputReceived(i_CubeDirection, false);
    }

    private void OnInputReceived(Enums.eDirection i_CubeDirection, bool i_ForceMovement)
    {
        m_PrevInput = i_CubeDirection;

        switch (i_CubeDirection)
        {
            #region Reversed Controls
            case Enums.eDirection.Down: // Move left
            {
                // Once this cycle's budget is spent, further presses are dropped instead of
                // queued.
                if (m_MovementCountDuringJump == 0)
                {
                    return;
                }

                // With more than two entries queued, the oldest is dropped, so after the Add the
                // queue holds at most three moves.
                if (m_PendingInput.Count > k_MovementCountDuringJump)
                {
                  m_PendingInput.RemoveAt(0);
                }

                m_PendingInput.Add(Enums.eDirection.Down);
                m_MovementCountDuringJump--;
              }
              break;

            case Enums.eDirection.Up: // Move right
            {
                if (m_MovementCountDuringJump == 0)
                {
                    return;
                }

                if (m_PendingInput.Count > k_MovementCountDuringJump)
                {
                  m_PendingInput.RemoveAt(0);
                }

                m_PendingInput.Add(Enums.eDirection.Up);
                m_MovementCountDuringJump--;
              }
              break;
            #endregion

            case Enums.eDirection.Jump:
              IsJumpAllowed = true;
              break;

            default:
              break;
        }
    }

    void Update()
    {
        // After landing, each queued move runs in turn, since a running move keeps
        // m_IsMovementAllowed false until it completes. The jump follows only when the queue is
        // empty.
        if (IsJumpAllowed && m_IsMovementAllowed)
        {
           if (m_PendingInput.Count > 0)
           {
              Enums.eDirection eItemToMove = m_PendingInput[0];
              m_PendingInput.RemoveAt(0);

              switch (eItemToMove)
              {
                  case Enums.eDirection.Down:
                      moveLeft();
                      break;

                  case Enums.eDirection.Up:
                      moveRight();
                      break;

                  default:
                    break;
              }
            }
            else
            {
                // Refilling here lets up to two new moves be pressed during this jump and applied
                // on landing.
                m_MovementCountDuringJump = k_MovementCountDuringJump;
                Jump();
            }
        }
    }
    private void moveLeft()
    {
        onMoveStart();
        // Moves one unit along local -z, while moveRight uses +z.
        transform.DOLocalMove(transform.localPosition + Vector3.back, MoveDuration)
                 .SetEase(RotateEase).OnStart(onMoveStart).OnComplete(onMoveFinished);
    }
    private void moveRight()
    {
        onMoveStart();
        transform.DOLocalMove(transform.localPosition + Vector3.forward, MoveDuration)
                 .SetEase(RotateEase).OnStart(onMoveStart).OnComplete(onMoveFinished);
    }

    public void RampJump()
    {
        m_PendingInput.Clear(); // don't allow movement input during ramp jump
        m_IsInputListeningAllowed = false;
        IsDoubleJump = true;
        // Raises the arc only for the next Jump, which puts it back to the configured power.
        JumpPower += 1.5f;
    }

    /// <summary>
    /// Starts one hop of JumpDuration toward +x and one unit down, then puts back the one-shot ramp
    /// settings. onJumpStart is called right away as well as on tween start, so the gate closes
    /// before Update's next frame.
    /// </summary>
    public void Jump()
    {
        onJumpStart();
        clearMonitor();

        Vector3 forward = new Vector3(1.0f, -1.0f, 0.0f);
        if (IsDoubleJump)
        {
            // A double jump covers (2,-2,0). Time scale eases to 0.4 over a quarter of
            // JumpDuration and later returns to 1 over 0.25 s; with JumpDuration 0.4 the slowdown
            // takes 0.1 s and recovery starts 0.35 s after the jump. SetUpdate(true) runs both
            // tweens on unscaled time, so they are not slowed by the change they make.
            forward *= 2.0f;
            DOVirtual.Float(1.0f, 0.4f, JumpDuration * 0.25f, x => Time.timeScale = x)
              .SetEase(Ease.InQuad)
              .SetUpdate(true);

            DOVirtual.DelayedCall((JumpDuration * 0.25f) + 0.25f, () => 
            {
              DOVirtual.Float(Time.timeScale, 1.0f, 0.25f, x => Time.timeScale = x)
                .SetEase(Ease.InQuad)
                .SetUpdate(true);
            });
        }

        transform.DOLocalJump(transform.localPosition + forward, JumpPower, 1, JumpDuration)
                 .SetEase(JumpEase).OnStart(onJumpStart).OnComplete(onJumpFinished);

        // The roll starts 0.10 s into the hop and lasts RotateDuration minus that delay, so it
        // ends RotateDuration after the jump began (0.4 s by default). The axis alternates between
        // Axis1 and Axis2 on each jump.
        DOVirtual.DelayedCall(0.10f, () => 
        {
          transform.DOLocalRotate(m_Axis, RotateDuration - 0.10f, RotateMode.LocalAxisAdd).SetEase(RotateEase);
        });
           
        m_Axis = m_Axis == Axis1 ? Axis2 : Axis1;
        IsDoubleJump = false;
        JumpPower = m_OrginalJumpPower;
    }

    private void onJumpStart()
    {
        IsJumpAllowed = false;
    }

    /// <summary>
    /// Each landing adds to the score and reopens the jump gate so the loop continues. It also
    /// places the landing marker 0.495 units below the ball's centre.
    /// </summary>
    private void onJumpFinished()
    {
        Singleton<GameManager>.Instance.UpdateScore();
        IsJumpAllowed = true;

        PlayerLanded.transform.position = transform.position - new Vector3(0.0f, 0.495f, 0.0f);
        PlayerLanded.OnPlayerLanded();
    }

    private void onMoveStart()
    {
        PrevPosition = transform.position;
        m_IsMovementAllowed = false;
    }

    private void onMoveFinished()
    {
      m_IsMovementAllowed = true;
    }

    /// <summary>
    /// Returns the first non-null skin whose GameObject name equals i_SkinType exactly, or null
    /// when none matches.
    /// </summary>
    public GameObject GetSkin(string i_SkinType)
    {
        for (int i = 0; i < Skins.Length; i++)
        {
          if (Skins[i] != null)
          {
              if (Skins[i].name.Equals(i_SkinType))
              {
                  return Skins[i];
              }
          }
        }

        return null;
    }
}    
