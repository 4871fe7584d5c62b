/*
 * Owns the skin selection panel and the set of Skin components. Awake resolves missing panel
 * references, initializes every listed skin and indexes them by type; after each scene load it
 * reapplies the saved selection. Show and Hide slide the panel's parts with the MyTween components
 * and fade the modal background, while OnUnSelect is the shared event each Skin fires before
 * becoming the selected one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SkinsManager : Singleton<SkinsManager>
{
    #region Fields

    public GameObject SkinsSelection;
    public Image SkinSelectionModal;
    public GameObject SkinSelectionContainer;
    public ScrollRect SkinSelectionScrollRect;

    /// <summary>
    /// Built in Awake from SkinsUI, keyed by SkinType.
    /// </summary>
    public Dictionary<string, Skin> SkinsDic;

    /// <summary>
    /// Must list every Skin under the container; OnValidate reports a count mismatch.
    /// </summary>
    public List<Skin> SkinsUI = new List<Skin>();
    public MyTween[] MyTween;

    /// <summary>
    /// Every Skin subscribes in Init; firing it hides every skin's button and player before the new
    /// selection shows its own.
    /// </summary>
    public Action OnUnSelect;

    /// <summary>
    /// Read in Start so Show can fade the modal back to its designed alpha after Hide faded it to
    /// 0.
    /// </summary>
    private float m_OrginalModalAlpha;

    #endregion //Fields

    #region Properties

    public Skin[] SkinsRewardable
    {
        get
        {
            // Skins that still need reward videos, leaving out the three social-link types.
            return SkinsDic.NullToEmpty().Where(skin => skin.Value.SkinData.Videos > 0 &&
                                                skin.Value.SkinData.SkinType != "Facebook" &&
                                                skin.Value.SkinData.SkinType != "Instagram" &&
                                                skin.Value.SkinData.SkinType != "Twitter").Select(x => x.Value).ToArray();
        }
    }

    public Skin[] SkinsLocked
    {
        get
        {
            // Same filter as above but on the locked flag instead of the video count.
            return SkinsDic.NullToEmpty().Where(skin => skin.Value.SkinData.IsLocked &&
                                                skin.Value.SkinData.SkinType != "Facebook" &&
                                                skin.Value.SkinData.SkinType != "Instagram" &&
                                                 skin.Value.SkinData.SkinType != "Twitter").Select(x => x.Value).ToArray();
        }
    }

    #endregion //Properties

    #region Methods

    void OnValidate()
    {       
        if (SkinSelectionContainer != null && SkinSelectionContainer.GetComponentsInChildren<Skin>() != null)
        {
            // Editor-only check that the hand-filled list matches the Skin components under the
            // container.
            if (SkinsUI.Count != SkinSelectionContainer.GetComponentsInChildren<Skin>().Length)
                Debug.LogError("SkinsManager: SkinsUI List is not correct, add the new skins to the list");
        }
    }

    public override void Awake()
    {
        base.Awake();

        if (SkinsSelection == null)
            SkinsSelection = transform.root.gameObject.FindObject("SkinsSelection");

        if (SkinSelectionModal == null)
            SkinSelectionModal = SkinsSelection.GetComponent<Image>();

        if (SkinSelectionScrollRect == null)
            SkinSelectionScrollRect = SkinSelectionModal.transform.GetComponentInChildren<ScrollRect>(true);

        if (SkinSelectionContainer == null)
            SkinSelectionContainer = SkinsSelection.gameObject.FindObject("SkinsContainer");

        // The panel starts hidden; Show activates it.
        SkinsSelection.SetActive(false);

        for (int i = 0; i < SkinsUI.Count; i++)
        {
            var skin = SkinsUI[i];

            // Init loads each skin's saved data and references before they are indexed below.
            skin.Init();
        }

        // Distinct drops repeated references to the same Skin; two different skins sharing a
        // SkinType make ToDictionary throw.
        SkinsDic = SkinsUI.Distinct().ToDictionary(skin => skin.SkinData.SkinType, skin => skin);

        // Each scene load reapplies the saved selection so the matching player object is shown.
        SceneManager.sceneLoaded += SceneManager_SceneLoaded;
    }

    private void SceneManager_SceneLoaded(Scene i_Scene, LoadSceneMode i_LoadSceneMode)
    {
        SelectSkin(DataManager.Instance.GameData.SelectedSkin);
    }

    private void Start()
    {
        m_OrginalModalAlpha = SkinSelectionModal.color.a;
    }

    public void SelectSkin(string i_SkinType)
    {
        for (int i = 0; i < SkinsUI.Count; i++)
        {
            var skin = SkinsUI[i];

            // A locked match goes through Select's unlock flow rather than being selected
            // directly.
            if (skin.SkinData.SkinType == i_SkinType)
                skin.Select();
            else
            {
                // If no skin matches, every skin's button and player end up hidden.
                skin.SkinButton.gameObject.SetActive(false);
                skin.SkinPlayer.SetActive(false);
            }
        }
    }

    public void Show()
    {
        // The parameterless overload only adds the click sound before the shared Show.
        SoundManager.Instance.PlayUIClickSound();

        Show(null);
    }

    public void Show(Skin i_FocusOnSkin = null)
    {
        GameManager.Instance.LogEvent("Impression", "SkinSelectionImpression", string.Format("Unlocked: {0}", DataManager.Instance.GameData.UnlockedSkins));

        var selectedSkin = i_FocusOnSkin;
        
        for (int i = 0; i < SkinsUI.Count; i++)
        {
            var skin = SkinsUI[i];
            // Lets each skin's listeners refresh their labels before the panel appears.
            skin.OnGUIUpdate.InvokeSafe();

            // An explicit focus skin wins; otherwise the first skin matching the saved selection
            // is used.
            if (skin.SkinData.SkinType == DataManager.Instance.GameData.SelectedSkin && selectedSkin == null)
                selectedSkin = skin;
        }

        // Set focused skin.
        var focusedSkinNormalizePosition = selectedSkin == null ? 0 : ((float)selectedSkin.transform.GetSiblingIndex() / SkinSelectionContainer.transform.childCount);

        SkinsSelection.SetActive(true);
        // Sibling index over child count: for example, index 3 of 10 children scrolls to 0.3. With
        // no focus skin and no skin matching the saved selection, it scrolls to the start.
        SkinSelectionScrollRect.horizontalNormalizedPosition = focusedSkinNormalizePosition;

        for (int i = 0; i < MyTween.Length; i++)
        {
            var myTween = MyTween[i];
            myTween.Show();
        }

        if (MyTween.Length > 0)
        {
            // Blocking raycasts while shown stops clicks reaching what lies behind the modal.
            SkinSelectionModal.raycastTarget = true;
            // The fade takes half the first tween's duration, for example 0.5 seconds when
            // Duration is 1.
            SkinSelectionModal.DOFade(m_OrginalModalAlpha, MyTween[0].Duration * 0.5f);            
        }       
    }

    public void Hide()
    {
        SoundManager.Instance.PlayUIClickSound();

        for (var i = 0; i < MyTween.Length; i++)
        {
            var myTween = MyTween[i];
            // Each tween's completion deactivates the panel, so it goes inactive as soon as the
            // first one finishes.
            myTween.Hide(delegate { SkinsSelection.SetActive(false); });
        }

        if (MyTween.Length > 0)
        {
            // Turning raycasts off lets input pass through while the modal fades out.
            SkinSelectionModal.raycastTarget = false;
            SkinSelectionModal.DOFade(0, MyTween[0].Duration * 0.5f);
        }
    }

    #endregion //Methods           
}
