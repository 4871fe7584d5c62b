/*
 * Collectible that PlatformManager pools under the name set in its constructor. On contact with
 * the player it plays a sound, hides the gem, shows its burst and adds one diamond. Its collider
 * turns off so it counts only once, until Reset restores the gem, hides the burst and re-enables
 * the collider.
 */
using UnityEngine;

public class Diamond : Spawn
{
    public static string sr_SpawnName = "Diamond";

    public ParticleSystem Explosion;
    public GameObject Container;
    public BoxCollider BoxCollider;


    public Diamond()
    {
        SpawnName = sr_SpawnName;
    }

    private void Awake()
    {
        if (BoxCollider == null)
        {
            BoxCollider = GetComponent<BoxCollider>();
        }
    }

    public override void Reset()
    {
        base.Reset();

        Container.SetActive(true);
        Explosion.gameObject.SetActive(false);
        BoxCollider.enabled = true;
    }

    protected void OnTriggerEnter(Collider i_Other)
    {
        if (i_Other.tag.Equals(Constants.k_PlayerTag))
        {
            Singleton<SoundManager>.Instance.PlayDiamondSound();
            BoxCollider.enabled = false;
            Container.SetActive(false);
            Explosion.gameObject.SetActive(true);
            Singleton<GameManager>.Instance.UpdateDiamonds(1);
        }
    }
}
