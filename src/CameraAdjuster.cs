/*
 * Trigger pair that changes the player's JumpDuration by 0.085 s when it is entered: longer when
 * IsSlowDown is set, shorter otherwise. It then disables itself and enables its partner, so the
 * two alternate.
 */
using UnityEngine;

public class CameraAdjuster : MonoBehaviour
{
		public MySequence MySequence;
		public BallPlayer Player;
		public CameraAdjuster CameraAdjuster2;
		public BoxCollider BoxCollider;
		public bool IsSlowDown = true;

		protected void OnTriggerEnter(Collider i_Player)
    {
      if (i_Player.tag.Equals(Constants.k_PlayerTag))
      {         
          if (IsSlowDown)
          {
              Player.JumpDuration += 0.085f;
          }
          else
          {
              Player.JumpDuration -= 0.085f;
          }

          CameraAdjuster2.BoxCollider.enabled = true;
          BoxCollider.enabled = false;
      }
    }
}
