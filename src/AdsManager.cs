using UnityEngine;

/// <summary>
/// Holds the cross-promotion panel and the rewarded video.
/// </summary>
public class AdsManager : Singleton<AdsManager>
{
    public GameObject CrossPromotionAd;
    public RewardedVideo Video = new RewardedVideo();
}
