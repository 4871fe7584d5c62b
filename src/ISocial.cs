/// <summary>
/// The play service behind SocialManager.
/// </summary>
public interface ISocial
{
    bool IsPlayServicesAvailable();
    void LoadSocialServices();
    bool IsAuthenticated();
    void AchievementUnlock(string i_AchievementID, string i_AchievementName);
    void SignOut();
}
