/*
 * A shop skin that can be locked, bought, unlocked and selected, with its price and state held in
 * a serializable SkinData. Init replaces the serialized SkinData with the saved entry of the same
 * SkinType and wires the click handler; Start applies the locked or unlocked look and reselects
 * the saved skin. Select either runs the unlock flow for a locked skin (link, diamonds, reward
 * videos or free) or makes it the selected skin, announcing through the manager's OnUnSelect and
 * its own OnSelect. Every state change is written back to the saved dictionary and saved.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class SkinData
{
    public string SkinType;    
    public int Diamonds;
    public int Videos;
    public string Url = string.Empty;
    public bool IsLocked = true;   
}

public class Skin :MonoBehaviour
{   
    public SkinData SkinData;
    public Image Image;
    public SkinsManager SkinsManager;
    public Button SkinButton;
    public GameObject SkinPlayer;
    public Color LockedColor;    
    public Text DiamondsText;
    public GameObject DiamondsAndVideoContainer;
    public Action OnUnlock;
    public Action OnSelect;
    public Action OnGUIUpdate;

    private Button m_Button;
    private Color m_OrginalColor;
    bool m_IsInit;

    void Awake()
    {
        Init();
       
    }  

    void OnValidate()
    {
        // Editor-only hook: the type key always follows the GameObject's name, so renaming the
        // object changes which saved entry it loads.
        SkinData.SkinType = name;
    }

    public void Init()
    {
        // The flag lets the manager call Init before this Awake without adding the click listeners
        // and the OnUnSelect subscription twice.
        if (!m_IsInit)
        {
            // The saved object replaces the serialized one, so later changes to SkinData go
            // straight into the saved dictionary.
            if (DataManager.Instance.GameData.SkinsDic.ContainsKey(SkinData.SkinType))
                SkinData = DataManager.Instance.GameData.SkinsDic[SkinData.SkinType];

            if (SkinsManager == null)
                SkinsManager = GetComponentInParent<SkinsManager>();

            if (Image == null)
                Image = GetComponent<Image>();

            if (m_Button == null)
                m_Button = GetComponent<Button>();

            if (SkinButton == null)
                SkinButton = GameObject.Find("SkinSelect").FindObject(SkinData.SkinType.ToString()).GetComponent<Button>();

            if (DiamondsText == null)
                if (gameObject.FindObject("Diamond Text") != null)
                    DiamondsText = gameObject.FindObject("Diamond Text").GetComponent<Text>();

            // Captured before any Lock tint so Unlock can restore the real colour.
            m_OrginalColor = Image.color;

            m_Button.onClick.AddListener(Select);
            m_Button.onClick.AddListener(delegate { SoundManager.Instance.PlaySkinClickSound(); });

            SkinsManager.OnUnSelect += OnUnSelect;
        }

        m_IsInit = true;
    }

    public void Start()
    {
        if (SkinData.IsLocked)
            Lock();
        else
            Unlock();

        if (SkinData.SkinType == DataManager.Instance.GameData.SelectedSkin)
            Select();
    }

    public void Select()
    {
        // Locked branches are tried in order; a skin with a link, or with a price the player can't
        // yet afford and no videos, returns without selecting.
        if (SkinData.IsLocked)
        {
            if (SkinData.Url != string.Empty)
            {
                // Opening the link unlocks the skin immediately but does not select it.
                Application.OpenURL(SkinData.Url);

                Unlock();

                SocialManager.Instance.UnlockSocial();
            }
            else if (SkinData.Diamonds > 0 && SkinData.Diamonds <= DataManager.Instance.GameData.Diamonds)
            {
                // Example: price 50 with 80 diamonds deducts 50, unlocks, and the recursive Select
                // then takes the unlocked path.
                GameManager.Instance.UpdateDiamonds(-SkinData.Diamonds);

                Unlock();

                Select();
            }
            else if (SkinData.Videos > 0)
            {
                Debug.LogError("Showing Reward Video");

                GameManager.Instance.LogEvent("SkinRewardVideoStart", "SkinType", SkinData.SkinType, SkinData.Videos);
               
                AdsManager.Instance.Video.ShowReward(
                   (string i_MediationAdapterClassName) =>
                   {
                       // Each finished video lowers the remaining count; the skin unlocks only
                       // when it reaches 0, and the count is saved either way.
                       SkinData.Videos--;

                       SoundManager.Instance.PlayRewardSound();

                       GameManager.Instance.LogEvent("SkinRewardVideoFinish", "SkinType", SkinData.SkinType, SkinData.Videos);

                       i_MediationAdapterClassName = string.Empty;

                       if (SkinData.Videos == 0)
                       {
                           Unlock();

                           MessageBoxFactory.Instance.ShowInfoMessageBox(string.Format("Reward Complete\nSkin Unlocked{0}", i_MediationAdapterClassName));
                       }
                       else
                           MessageBoxFactory.Instance.ShowInfoMessageBox(string.Format("Reward Complete\nVideos left: {0}{1}", SkinData.Videos,
                               i_MediationAdapterClassName));

                       UpdateGameData();

                       OnGUIUpdate.InvokeSafe();
                   }
                );

            }
            else if (SkinData.Diamonds == 0)
            {
                // Reached only with no link, no videos and a zero price, so the skin is free.
                Unlock();

                Select();
            }

            return;
        }

        if (SkinData.SkinType != DataManager.Instance.GameData.SelectedSkin)
        {
            GameManager.Instance.LogEvent("SkinChange", "SkinType", SkinData.SkinType.ToString(), 0);
        }


        // The manager's OnUnSelect hides every skin's button and player, this one included, so
        // this skin's own parts must be shown after it fires.
        SkinsManager.OnUnSelect.InvokeSafe();
        OnSelect.InvokeSafe();

        SkinButton.gameObject.SetActive(true);
        SkinPlayer.SetActive(true);

        DataManager.Instance.GameData.SelectedSkin = SkinData.SkinType;
        DataManager.Instance.Save();
    }

    private void OnUnSelect()
    {
        SkinButton.gameObject.SetActive(false);
        SkinPlayer.SetActive(false);
    }

    public void Lock()
    {
        // Lock only changes visuals and price text; IsLocked itself is not set here.
        Image.color = LockedColor;

        if (DiamondsText != null)
            DiamondsText.text = SkinData.Diamonds.ToString();
    }

    public void Unlock()
    {        
        SkinData.IsLocked = false;

        // The new IsLocked value is saved before the visuals change.
        UpdateGameData();

        Image.color = m_OrginalColor;      
        SkinData.IsLocked = false;

        if (DiamondsAndVideoContainer != null)
            DiamondsAndVideoContainer.SetActive(false);


        OnUnlock.InvokeSafe();
    }

    public void UpdateGameData()
    {
        // Overwrites or adds the entry keyed by SkinType, then persists everything.
        DataManager.Instance.GameData.SkinsDic[SkinData.SkinType] = SkinData;
        DataManager.Instance.Save();
    }

    private void Reset()
    {
        // Unity calls Reset when the component is added or reset in the inspector, giving a free
        // skin with a dark locked tint.
        SkinData.Diamonds = 0;
        SkinData.Videos = 0;
        LockedColor = new Color32(20, 20, 20, 255);

        if (SkinsManager == null)
            SkinsManager = GameObject.Find("SkinsManager").GetComponent<SkinsManager>();

        if (Image == null)
            Image = GetComponent<Image>();
    }
}
