/*
 * Runs a countdown to a saved gift time and lets the player claim a random diamond reward once it
 * expires. ResetGift sets the next gift time GiftMinutes ahead, saves it, reschedules the
 * notification and fades the glow out. Update redraws the countdown and progress fill each frame;
 * once the time has passed, it enables the gift and fades the glow in. GrantGift pays out when the
 * gift is enabled. Otherwise, if a rewarded video is loaded, it offers one through a message box,
 * and on reward it marks the gift enabled and calls itself again.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Gift : MonoBehaviour
{
    // Variables
    public Text Text;
    public Image Progress;
    public Image GiftGlow;
    public Text DiamondGiftAmountText;
    public bool IsGiftEnabled;
    public double GiftMinutes = 30;
    public Vector2 GiftRandomDiamonds = new Vector2(10f, 50f);

    // MonoBehaviour Methods
    private void Start()
    {
        // A default DateTime means no gift time was ever saved. Without this reset the difference
        // in Update would be negative and the gift would be enabled at once.
        if (Singleton<DataManager>.Instance.GameData.GiftTime == default(DateTime))
        {
            ResetGift();
        }

        DiamondGiftAmountText.SetAlpha(0.0f);
    }

    // Methods
    public void ResetGift()
    {
        Singleton<DataManager>.Instance.GameData.GiftTime = DateTime.Now.AddMinutes(GiftMinutes);
        Singleton<DataManager>.Instance.Save();
        Singleton<NotificationStairz>.Instance.CancelAll();
        // The notification is set 0.25 minutes (15 s) after the gift time.
        Singleton<NotificationStairz>.Instance.ScheduleGiftNotification(GiftMinutes + 0.25);
        IsGiftEnabled = false;
        // The glow object is deactivated after its 1 s fade, which is what lets Update's
        // isActiveAndEnabled check fade it back in at the next expiry.
        GiftGlow.DOFade(0, 1).OnComplete(() => GiftGlow.gameObject.SetActive(false));
    }

    private void Update()
    {
        var timespan = Singleton<DataManager>.Instance.GameData.GiftTime - DateTime.Now;
        if (timespan.TotalMinutes > 0)
        {
            // Minutes is the minutes component (0–59), not the total. With 12 min 5 s left the
            // text reads "12:05".
            Text.text = string.Format("{0}:{1}", timespan.Minutes.ToString("00"), timespan.Seconds.ToString("00"));
            // The fill grows from 0 to 1. With GiftMinutes 30 and 12 minutes left it is (30 − 12)
            // / 30 = 0.6.
            Progress.fillAmount = (float)((GiftMinutes - timespan.TotalMinutes) / GiftMinutes);
        }
        else
        {
            Singleton<NotificationStairz>.Instance.CancelAll();
            Text.text = string.Empty;
            Progress.fillAmount = 1;
            IsGiftEnabled = true;
            // The check on the glow makes the fade-in start once per expiry instead of every
            // frame.
            if (!GiftGlow.isActiveAndEnabled)
            {
                GiftGlow.SetAlpha(0);
                GiftGlow.gameObject.SetActive(true);
                GiftGlow.DOFade(1, 1);
            }
        }
    }

    public void GrantGift()
    {
        if (IsGiftEnabled)
        {
            // Integer Random.Range excludes its maximum, so the default (10, 50) yields 10 to 49.
            var randomDiamondValue = UnityEngine.Random.Range((int)GiftRandomDiamonds.x, (int)GiftRandomDiamonds.y);
            Singleton<SoundManager>.Instance.PlayDiamondSound();
            Singleton<GameManager>.Instance.UpdateDiamonds(randomDiamondValue, true);
            DiamondGiftAmountText.SetAlpha(0f);
            DiamondGiftAmountText.text = string.Format("+{0}", randomDiamondValue);
            // Two Yoyo loops fade the amount text in over 1 s and back out over 1 s.
            DiamondGiftAmountText.DOFade(1, 1).SetLoops(2, LoopType.Yoyo);
            Singleton<GameManager>.Instance.LogEvent("Gift", "DiamondsGranted", randomDiamondValue.ToString(), 0);
            // ResetGift clears IsGiftEnabled, so another tap before the next expiry takes the
            // video branch.
            ResetGift();
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayUIClickSound();
            if (Singleton<AdsManager>.Instance.Video.IsLoaded())
            {
                Singleton<MessageBoxFactory>.Instance.ShowGiftMessageBox(null, () =>
                {
                    Singleton<GameManager>.Instance.LogEvent("Gift", "GrantGiftNow_Start", (Singleton<DataManager>.Instance.GameData.GiftTime - DateTime.Now).TotalMinutes.ToString(), 0);
                    Singleton<AdsManager>.Instance.Video.ShowReward(i_MediationAdapterClassName =>
                                                                                       {
                                                                                           Singleton<GameManager>.Instance.LogEvent("Gift", "GrantGiftNow_Finished", (Singleton<DataManager>.Instance.GameData.GiftTime - DateTime.Now).TotalMinutes.ToString(), 0);
                                                                                           // The flag is set before the recursive call so that
                                                                                           // GrantGift takes the payout branch once the reward
                                                                                           // callback fires.
                                                                                           IsGiftEnabled = true;
                                                                                           GrantGift();
                                                                                       }, null);
                }, null);
            }
            else
            {
                // When no video is loaded nothing is shown; only a "No-Fill" event is logged.
                Singleton<GameManager>.Instance.LogEvent("Gift", "GrantGiftNow_Start", "No-Fill", 0);
            }
        }
    }
}
