/*
 * Popup with a text and optional Yes and No buttons that scales in when shown, and scales out and
 * deactivates when closed. A click plays the UI click sound, then raises the Inspector event, then
 * the per-show callback, and finally records in IsYesClicked which button was pressed. Show
 * replaces both per-show callbacks on every call.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour
{
    // Variables
    public Text Text;
    public Button Yes;
    public Button No;
    public UnityEvent OnYesClicked;
    public UnityEvent OnNoClicked;
    public Action m_YesCallback;
    public Action m_NoCallback;
    public bool IsYesClicked;

    // MonoBehaviour Methods
    private void Awake()
    {
        if (Text == null)
        {
            Text = GetComponentInChildren<Text>();
        }
        if (Yes != null)
        {
            Yes.onClick.AddListener(YesClicked);
        }
        if (No != null)
        {
            No.onClick.AddListener(NoClicked);
        }
    }

    /// <summary>
    /// RemoveAllListeners also drops listeners added by any other code, leaving YesClicked as the
    /// button's only listener. The same applies to the No button below.
    /// </summary>
    public void RestorYesClickedEvent()
    {
        if (Yes != null)
        {
            Yes.onClick.RemoveAllListeners();
            Yes.onClick.AddListener(YesClicked);
        }
    }
    public void RestorNoClickedEvent()
    {
        if (No != null)
        {
            No.onClick.RemoveAllListeners();
            No.onClick.AddListener(NoClicked);
        }
    }

    // Methods
    public void Show(string i_Text = null, Action i_YesCallback = null, Action i_NoCallback = null)
    {
        m_YesCallback = i_YesCallback;
        m_NoCallback = i_NoCallback;

        if (i_Text != null)
        {
            Text.text = i_Text;
        }
        gameObject.SetActive(true);
        // Starting the scale at zero makes the box grow from nothing. After a 0.1 s delay it
        // overshoots to 1.25 over 0.55 s and settles to 1 over 0.15 s, 0.8 s in total.
        transform.localScale = Vector3.zero;

        var showSequence = DOTween.Sequence().SetEase(Ease.OutQuad).SetDelay(0.1f).SetUpdate(false);
        showSequence.Append(transform.DOScale(1.25f, 0.55f));
        showSequence.Append(transform.DOScale(1f, 0.15f));
    }

    public void Close(TweenCallback i_CompleteCallback = null)
    {
        // Closing a box that is already inactive does nothing, and i_CompleteCallback is not
        // invoked.
        if (gameObject.activeSelf)
        {
            var closeSequence = DOTween.Sequence().SetEase(Ease.OutQuad).OnComplete(i_CompleteCallback);
            // The deactivation runs inside the sequence, before OnComplete, so completion
            // callbacks already see the box inactive.
            closeSequence.Append(transform.DOScale(0f, 0.35f))
                         .AppendCallback(() => gameObject.SetActive(false));
        }
    }

    public void YesClicked()
    {
        Singleton<SoundManager>.Instance.PlayUIClickSound();
        // The Inspector event runs before the per-show callback, so listeners hooked there act
        // first.
        OnYesClicked.InvokeSafe();
        m_YesCallback.InvokeSafe();
        IsYesClicked = true;
    }
    public void NoClicked()
    {
        Singleton<SoundManager>.Instance.PlayUIClickSound();
        OnNoClicked.InvokeSafe();
        m_NoCallback.InvokeSafe();
        IsYesClicked = false;
    }

    /// <summary>
    /// Called with no arguments, it shows only the Yes button.
    /// </summary>
    public void SetButtonsActive(bool i_Yes = true, bool i_No = false)
    {
        Yes.gameObject.SetActive(i_Yes);
        No.gameObject.SetActive(i_No);
    }
}
