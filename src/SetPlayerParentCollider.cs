/*
 * Registers a player who enters this trigger with this monitor and its parent Platform. Each
 * LateUpdate then sets the player's height to this object's height plus 0.5.
 */
using UnityEngine;

public class SetPlayerParentCollider : MonoBehaviour
{
    public BoxCollider BoxCollider;
    public BallPlayer Player;
    public Platform Platform;

    protected void Awake()
    {
        if (BoxCollider == null)
        {
            BoxCollider = GetComponent<BoxCollider>();
        }
        
        if(Platform == null)
        {
            Platform = GetComponentInParent<Platform>();
        }
    }


    protected void OnTriggerEnter(Collider i_Player)
    {
        if (i_Player.tag.Equals(Constants.k_PlayerTag))
        {
            Player = i_Player.GetComponentInParent<BallPlayer>();
            Player.Monitor = this;
            Player.PlatformLanaded = Platform;
        }
    }

    void LateUpdate()
    {
        if (Player != null)
        {
            // Example: with this object at y 2 and the player at 3, y is 0.5 and the player moves
            // to 2.5. Nothing in this class clears Player, so this runs every frame once it is
            // set.
            var y = Player.transform.position.y - 0.5f - transform.position.y;
            Player.transform.position -= new Vector3(0, y, 0);
        }
    }
}
