/*
 * Mirrors the saved diamond count into a Text, taking a child Text if none is assigned, and
 * refreshes it on each OnDiamondsUpdate signal while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondsUpdater : MonoBehaviour
{
    public Text Diamonds;
    private void Awake()
    {
        if (Diamonds == null)
        {
            Diamonds = GetComponentInChildren<Text>();
        }
    }

    private void OnEnable()
    {
        SignalProvider.OnDiamondsUpdate += updateDiamonds;
        // The handler is detached in OnDisable, so this immediate call picks up any change made
        // while the object was off.
        updateDiamonds();
    }

    private void OnDisable()
    {
        SignalProvider.OnDiamondsUpdate -= updateDiamonds;
    }

    private void updateDiamonds()
    {
        if (Diamonds != null)
        {
            Diamonds.text = Singleton<DataManager>.Instance.GameData.Diamonds.ToString();
        }
        else
        {
            Debug.LogError("DiamondsUpdater: Diamonds Text is null");
        }
    }
}
