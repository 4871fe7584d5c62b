/*
 * Singleton that owns a canvas of message boxes and shows each with preset buttons and callbacks.
 * Awake hides the canvas and wires every box's Yes and No events to close that box. Each close
 * reports to OnClosed, which hides the canvas and fires the accumulated on-close actions once no
 * box is still active. Several show methods add to that shared delegate, so actions queued by
 * different boxes run together when the last box closes. Update maps the Escape key to closing the
 * boxes, hiding skin selection or the cross-promotion ad, or asking to quit.
 */
using System;
using UnityEngine;

public class MessageBoxFactory : Singleton<MessageBoxFactory>
{
    // Variables
    public Canvas Canvas;
    public GameObject PanelBackground;
    // MessageBox
    public MessageBox InfoMessageBox;
    public MessageBox RateMessageBox;
    public MessageBox SubscribeMessageBox;
    public MessageBox QuitMessageBox;
    public MessageBox SkinUnlockMessageBox;
    public MessageBox GiftMessageBox;
    public MessageBox ContinueMessageBox;
    // Privates
    private Action m_OnCloseEvent;
    /// <summary>
    /// This property builds a new array on every read; Awake caches it in MessageBoxs, which the
    /// other methods iterate.
    /// </summary>
    MessageBox[] m_MessageBoxs { get { return new MessageBox[] { InfoMessageBox, RateMessageBox, SubscribeMessageBox, QuitMessageBox, 
                                                                 SkinUnlockMessageBox, GiftMessageBox, ContinueMessageBox }; } }
    MessageBox[] MessageBoxs;

    bool m_IsRated;

    /// <summary>
    /// Initialize this instance.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        MessageBoxs = m_MessageBoxs;

        // Both the hierarchy and the canvas object are deactivated, so nothing is visible until
        // ShowCanvas(true).
        Canvas.gameObject.SetActiveRecursivelyF(false);
        Canvas.gameObject.SetActive(false);

        foreach (var messageBox in MessageBoxs)
        { 
            // Each lambda captures that iteration's messageBox, so a click closes the box whose
            // button was pressed.
            messageBox.OnNoClicked.AddListener(() => Close(messageBox));
            messageBox.OnYesClicked.AddListener(() => Close(messageBox));
        }
    }

    public void ShowCanvas(bool i_Show)
    {
        Canvas.gameObject.SetActive(i_Show);
        PanelBackground.SetActive(i_Show);
    }

    public void ShowInfoMessageBox(string i_InfoMsg)
    {
        ShowCanvas(true);
        InfoMessageBox.SetButtonsActive(true, true);
        InfoMessageBox.Show(i_InfoMsg);
    }

    public void ShowYesNoMessageBox(string i_InfoMsg, Action i_Yes = null, Action i_No = null)
    {
        ShowCanvas(true);
        // A button appears only when its callback is supplied; passing only i_Yes shows Yes alone.
        InfoMessageBox.SetButtonsActive(i_Yes != null, i_No != null);
        InfoMessageBox.Show(i_InfoMsg, i_Yes, i_No);
    }

    public void ShowUnlockSkinMessageBox(string i_InfoMsg, Skin i_Skin, Action i_Yes = null, Action i_No = null)
    {
        ShowCanvas(true);
        SkinUnlockMessageBox.SetButtonsActive(true, true);
        // Without an UnlockSkinUpdater on the box, the box is not shown and no callbacks are
        // stored.
        var skinUpdater = SkinUnlockMessageBox.GetComponent<UnlockSkinUpdater>();
        if (skinUpdater != null)
        {
            skinUpdater.Skin = i_Skin;
            SkinUnlockMessageBox.Show(i_InfoMsg, i_Yes, i_No);
        }
    }

    public void ShowGiftMessageBox(string i_InfoMsg, Action i_Yes = null, Action i_No = null)
    {
        ShowCanvas(true);
        GiftMessageBox.SetButtonsActive(true, true);
        // i_InfoMsg is not used; passing null keeps the box's existing text.
        GiftMessageBox.Show(null, i_Yes, i_No);
    }

    public void ShowContinueMessageBox(string i_InfoMsg, Action i_OnClose = null, Action i_Yes = null)
    {
        if (i_OnClose != null)
        {
            m_OnCloseEvent += i_OnClose;
        }

        // Nulling OnYesClicked drops the close listener that Awake added, so a Yes click on this
        // box does not go through Close; only i_Yes runs, as the per-show callback.
        ContinueMessageBox.OnYesClicked = null;
        ShowCanvas(true);
        ContinueMessageBox.SetButtonsActive(true, true);
        ContinueMessageBox.Show(null, i_Yes);
    }
    public void ShowMustCompleteLevelMessageBox(int i_Level)
    {
        Singleton<GameManager>.Instance.LogEvent("MessageMustCompleteLevel", "LastCompletedLevel", Singleton<DataManager>.Instance.GameData.LastCompletedLevel.LevelID.ToString(), 0);
        ShowInfoMessageBox(string.Format("Must complete level {0}", i_Level));
    }

    public void ShowRateMessageBox(string i_Text = null, Action i_OnClose = null, Action i_Yes = null, Action i_No = null)
    {
        // m_IsRated is reset, and the Yes and No hooks set it so the close action can log the
        // choice. Because a lambda is always added to i_OnClose, it is never null afterwards and
        // the check below always passes.
        m_IsRated = false;
        i_Yes += () => m_IsRated = true;
        i_No += () => m_IsRated = false;
        i_OnClose += () => {
            Singleton<GameManager>.Instance.LogEvent("Impression", "MessageBoxRateGame", m_IsRated.ToString(), 0);
            Debug.LogError("Impression-MessageBoxRateGame " + m_IsRated.ToString());
        };
        if (i_OnClose != null)
        {
            m_OnCloseEvent += i_OnClose;
        }
        ShowCanvas(true);
        RateMessageBox.Show(i_Text, i_Yes, i_No);
    }

    public void ShowSubscribeMessageBox(string i_Text = null, Action i_OnClose = null, Action i_Yes = null)
    {
        if (i_OnClose != null)
        {
            m_OnCloseEvent += i_OnClose;
        }

        Singleton<GameManager>.Instance.LogEvent("Impression", "MessageBoxSubscribe", "None", 0);
        ShowCanvas(true);
        SubscribeMessageBox.Show(i_Text, i_Yes);
    }

    public void ShowQuitMessageBox()
    {
        Singleton<GameManager>.Instance.LogEvent("MessageBoxQuitGame", "TotalSessionAttempts", Singleton<DataManager>.Instance.GameData.TotalSessionAttempts.ToString(), 0);
        ShowCanvas(true);
        // Removing before adding keeps repeated calls from stacking QuitApplication listeners.
        QuitMessageBox.OnYesClicked.RemoveListener(Singleton<GameManager>.Instance.QuitApplication);
        QuitMessageBox.OnYesClicked.AddListener(Singleton<GameManager>.Instance.QuitApplication);
        QuitMessageBox.Show();
    }
    
    public void Close(MessageBox i_MessageBox)
    {
        i_MessageBox.Close(OnClosed);
    }

    public void CloseAll()
    {
        // Only boxes that are active animate out and later report to OnClosed.
        foreach (var messageBox in MessageBoxs)
        {
            messageBox.Close(OnClosed);
        }
    }

    private void OnClosed()
    {
        // Each box deactivates itself before its completion callback. Earlier finishers still see
        // other boxes active, and the last one to finish finds none and hides the canvas.
        var isCanvasDone = true;
        foreach (var messageBox in MessageBoxs)
        {
            if (messageBox.isActiveAndEnabled)
            {
                isCanvasDone = false;
                break;
            }
        }

        if (isCanvasDone)
        {
            ShowCanvas(false);
            m_OnCloseEvent.InvokeSafe();
            // Clearing the delegate after invoking it means each queued on-close action runs once.
            m_OnCloseEvent = null;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is handled in priority order: open boxes, then the skin selection, then the
            // cross-promotion ad, then the quit prompt.
            if (Canvas.isActiveAndEnabled)
            {
                CloseAll();
            }
            else if (Singleton<SkinsManager>.Instance.SkinsSelection.activeSelf)
            {
                Singleton<SkinsManager>.Instance.Hide();
            }
            else if (Singleton<AdsManager>.Instance.CrossPromotionAd.activeSelf)
            {
                Singleton<AdsManager>.Instance.CrossPromotionAd.SetActive(false);
            }
            else
            {
                ShowQuitMessageBox();
            }
        }
    }
}
