/*
 * Shows how many videos a parent Skin still needs, and stays active only while that skin is locked
 * and needs at least one. It re-runs that check on each OnGUIUpdate and hides its text on unlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardVideoUpdater : MonoBehaviour {
    Skin m_Skin;
    Text m_Text;

    // Use this for initialization
    void Awake()
    {
        m_Skin = GetComponentInParent<Skin>();
        m_Text = GetComponentInChildren<Text>();
        
        // Subscribing in Awake rather than OnEnable keeps the handlers attached while this object
        // is deactivated, so a later OnGUIUpdate can reactivate it.
        m_Skin.OnUnlock += OnUnlock;
        m_Skin.OnGUIUpdate += OnGUIUpdate;
    }

    private void Start()
    {
        var isShow = m_Skin.SkinData.Videos > 0;
        var active = isShow && m_Skin.SkinData.IsLocked;
        gameObject.SetActive(active);
        m_Text.text = m_Skin.SkinData.Videos.ToString();
    }

    private void OnGUIUpdate()
    {
        Start();
    }

    private void OnUnlock()
    {
        m_Text.gameObject.SetActive(false);
    }
}
