/*
 * Shows or hides a skin's "Selected" marker by listening to that skin's select and unlock events
 * and the manager's unselect event. The object starts inactive and is activated only when its skin
 * is unlocked.
 */
using UnityEngine;

public class SelectionUpdater : MonoBehaviour
{
    private Skin m_Skin;
    private GameObject m_Selected;

    void Awake()
    {
        m_Skin = this.GetComponentInParent<Skin>();

        m_Selected = gameObject.FindObject("Selected");
        m_Selected.SetActive(false);

        // Subscribing here, before deactivating, lets the handlers still toggle the marker while
        // this object is inactive.
        m_Skin.OnSelect += OnSelect;
        m_Skin.SkinsManager.OnUnSelect += OnUnSelect;
        m_Skin.OnUnlock += OnUnlock;

        gameObject.SetActive(false);       
    }

    private void OnUnlock()
    {
        this.gameObject.SetActive(true);
    }

    private void OnUnSelect()
    {
       
        if (m_Selected.activeSelf)
            m_Selected.SetActive(false);
    }

    private void OnSelect()
    {     
        if (!m_Selected.activeSelf)
            m_Selected.SetActive(true);
    }
}
