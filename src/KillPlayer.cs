/*
 * Obstacle trigger that ends the run. For a collider tagged as the player it finds the BallPlayer
 * on that object or a parent and calls KillPlayer, logging an error if none exists.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class KillPlayer : MonoBehaviour
{
    protected void OnTriggerEnter(Collider i_Other)
    {
        if (i_Other.tag.Equals(Constants.k_PlayerTag))
        {
            BallPlayer ballPlayer = i_Other.GetComponentInParent<BallPlayer>();

            if (ballPlayer != null)
            {
              ballPlayer.KillPlayer();
            }
            else
            {
              Debug.LogError("KillPlayer error - can find BallPlayer script");
            }
        }
    }
}
