/*
 * Gift box pop-up that counts down to the next free gift and schedules when the gift bag is
 * offered. The last gift time is stored as a string holding DateTime.ToBinary, and the next
 * opening is that time plus the remote Enter_GiftBox_Open_Time_Minutes. GiftAlert schedules
 * GiftBagShow with Invoke. Opening the screen cancels that pending call and runs the per-second
 * GiftTimer coroutine instead. A rewarded ad, answered through OnUpdateConfirmed as the
 * IUpdateResponder, moves the stored time back by the speed-up minutes.
 */
using LS;
using RGSKSpace;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GiftBoxScreen : PopUpAnimation, IUpdateResponder
{

    #region Fields
    Canvas canvas;
    [SerializeField] RectTransform content;
    [Header("Title Text")]
    [SerializeField] TextMeshProUGUI txtGiftBoxTitle;
    [SerializeField] TextMeshProUGUI txtTimer;
    [SerializeField] TextMeshProUGUI txtBtnTime;
    [SerializeField] Button btnSpeedUp;
    [SerializeField] Button btnGiftBagScreenOpen;
    [SerializeField] GameObject freeGiftBoxObj;
    /// <summary>
    /// Handle of the running countdown. It is kept so the countdown can be stopped before a new one
    /// starts or when the screen closes, and it stays null until the first start.
    /// </summary>
    IEnumerator GiftTimerCor;

    #endregion

    #region Unity Fun.

    void OnEnable()
    {
        LSEventManager.OnOpenScreen += OpenScreen;
        LSEventManager.OnBackClicked += Back;
        LSEventManager.OnGiftWin += GiftAlertInvoke;
    }

    void OnDisable()
    {
        LSEventManager.OnOpenScreen -= OpenScreen;
        LSEventManager.OnBackClicked -= Back;
        LSEventManager.OnGiftWin -= GiftAlertInvoke;
    }

    void Back(UIScreens scr)
    {
        if (scr != UIScreens.GiftBag)
            return;
        if (!canvas.enabled)
            return;
        CloseScreen();
    }

    void Awake()
    {
        canvas = this.GetComponent<Canvas>();
    }
    void Start()
    {
        txtBtnTime.text = PlayerProgress.Inst.remoteData.GiftBox_SpeedUp_In_Minutes + " Minutes";
        txtGiftBoxTitle.text = "GIFT BOX";
        GiftAlert();
    }

    #endregion

    #region Main Fun.

    void OpenScreen(UIScreens scr)
    {
        if (scr == UIScreens.GiftBag)
        {
            GiftBagTimerDataSet();
            canvas.enabled = true;
            StartCoroutine("ScaleUp", content);
        }
    }

    public void CloseScreen()
    {
        // Closing calls GiftAlert to schedule the next offer again, replacing the Invoke that
        // GiftBagTimerDataSet cancelled when the screen opened.
        GiftAlert();
        SoundManager.inst.Play_ButtonPress();
        StartCoroutine(ScaleDown(content, canvas));


        if (GiftTimerCor != null)
        {
            StopCoroutine(GiftTimerCor);
        }
    }


    public void GiftBagTimerDataSet()
    {
        if (PlayerProgress.Inst.Info.GiftTime != "")
        {
            // A pending GiftBagShow is cancelled so the countdown is the only path that shows the
            // bag while the pop-up is open. Any earlier countdown is stopped so two never write
            // the timer text at once.
            CancelInvoke("GiftBagShow");

            if (GiftTimerCor != null)
            {
                StopCoroutine(GiftTimerCor);
            }
            StartCoroutine(GiftTimerCor = GiftTimer());
        }
    }


    IEnumerator GiftTimer()
    {
        DateTime lastGiftTime = DateTime.FromBinary(Convert.ToInt64(PlayerProgress.Inst.Info.GiftTime));
        // For example, a last gift at 10:00 with a 30-minute interval gives nextOpenTime 10:30;
        // checked at 10:20, the span is 600 seconds.
        DateTime nextOpenTime = lastGiftTime.AddMinutes(PlayerProgress.Inst.remoteData.Enter_GiftBox_Open_Time_Minutes);
        var timespan = nextOpenTime.Subtract(DateTime.Now);
        float timeSeconds = (float)timespan.TotalSeconds;

        print("Gift Last Time : " + lastGiftTime + " || Seconds : "
            + (float)(timespan.TotalSeconds)
            + " || Gift Next Open Time : " + nextOpenTime);

        if (timeSeconds > 0)
        {
            while (true)
            {
                // The remaining time is recomputed from the clock on each tick rather than
                // decremented, so the text stays correct even if a tick runs late.
                var timeLeft = nextOpenTime.Subtract(DateTime.Now);
                txtTimer.text = timeLeft.Hours.ToString("00") + ":" + timeLeft.Minutes.ToString("00") + ":" + timeLeft.Seconds.ToString("00");
                if (timeLeft.Hours <= 0 && timeLeft.Minutes <= 0 && timeLeft.Seconds <= 0)
                {
                    // When time is up, the pop-up closes and the bag is shown at once. The pending
                    // scheduled show is cancelled so the bag is not offered twice.
                    CloseScreen();
                    GiftBagShow();
                    CancelInvoke("GiftBagShow");
                    StopCoroutine(GiftTimerCor);
                }
                yield return new WaitForSeconds(1);
            }
        }
        else
        {
            Invoke("GiftBagShow", 10);
        }
    }

    void GiftAlert()
    {
        // An empty gift time means no gift has been taken yet. Until the coin tutorial step is
        // done, GiftAlert retries itself every 10 seconds; after that, the bag is offered in 10
        // seconds.
        if (PlayerProgress.Inst.Info.GiftTime == "")
        {
            if (!TutorialManager.inst.IsCoinCollected())
            {
                Invoke("GiftAlert", 10);
            }
            else
            {
                Invoke("GiftBagShow", 10);
                if (!freeGiftBoxObj.activeInHierarchy)
                {
                    freeGiftBoxObj.SetActive(true);
                }
            }
        }
        else
        {
            if (!freeGiftBoxObj.activeInHierarchy)
            {
                freeGiftBoxObj.SetActive(true);
            }
            DateTime lastGiftTime = DateTime.FromBinary(Convert.ToInt64(PlayerProgress.Inst.Info.GiftTime));
            DateTime nextOpenTime = lastGiftTime.AddMinutes(PlayerProgress.Inst.remoteData.Enter_GiftBox_Open_Time_Minutes);
            var timespan = nextOpenTime.Subtract(DateTime.Now);
            float timeSeconds = (float)timespan.TotalSeconds;
            print("<color=red>Show Gift Alert after " + timeSeconds + " Seconds </color>");
            // For example, 600 seconds left schedules GiftBagShow in 600 seconds, while a time
            // already passed falls back to 10 seconds.
            if (timeSeconds > 0)
            {
                Invoke("GiftBagShow", timeSeconds);
            }
            else
            {
                Invoke("GiftBagShow", 10);
            }
        }
    }

    void GiftAlertInvoke(SpinPackName nm, int val)
    {
        // After a win, the next offer waits the full open interval converted to seconds; for
        // example, 30 minutes gives 1800.
        Invoke("GiftBagShow", PlayerProgress.Inst.remoteData.Enter_GiftBox_Open_Time_Minutes * 60);
    }

    void GiftBagShow()
    {
        GiftBoxHandler.Inst.ShowGiftBOx();
    }

    public void OnClickTimerSpeedUp()
    {
        SoundManager.inst.Play_ButtonPress();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ToastPlugin.ToastHelper.ShowToast("No Internet Connectivity", false);
            return;
        }

        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("GiftBagTimerSpeedUp_btn");
        if (RGAdSupportManager.IsVideoAvailable(RewardedVideoID.Free_Gift.ToString()))
        {
            // Registering this screen as the responder routes the ad result back to
            // OnUpdateConfirmed.
            AdManager.inst.updateResponder = this;
            AdManager.inst.ShowRewardedVideoAd(RewardedVideoID.Free_Gift);
        }
        else
        {
            ToastPlugin.ToastHelper.ShowToast("Ad not ready,Try again.", false);
        }
    }

    public void OnUpdateConfirmed(bool isSuccess)
    {
        if (isSuccess)
        {
            DateTime lastGiftTime = DateTime.FromBinary(Convert.ToInt64(PlayerProgress.Inst.Info.GiftTime));
            // For example, a stored 10:00 with 15 speed-up minutes becomes 09:45 and is saved back
            // in binary form; with a 30-minute interval, the next opening moves from 10:30 to
            // 10:15.
            DateTime giftTime = lastGiftTime.AddMinutes(PlayerProgress.Inst.remoteData.GiftBox_SpeedUp_In_Minutes * -1);
            print("<color=green" + giftTime + "</color>");
            PlayerProgress.Inst.Info.GiftTime = giftTime.ToBinary().ToString();
            giftTime = giftTime.AddMinutes(PlayerProgress.Inst.remoteData.Enter_GiftBox_Open_Time_Minutes);
            var timespan = giftTime.Subtract(DateTime.Now);
            float timeSeconds = (float)timespan.TotalSeconds;
            print("Gift Last Time : " + lastGiftTime + " || Seconds : "
                + (float)(timespan.TotalSeconds)
                + " || Gift Next Open Time : " + giftTime);
            // If time is still left, the countdown restarts from the new stored time; otherwise
            // the bag is shown at once, as when the countdown ends.
            if (timeSeconds > 0)
            {
                GiftBagTimerDataSet();
            }
            else
            {
                StopCoroutine(GiftTimerCor);
                CloseScreen();
                GiftBagShow();
                CancelInvoke("GiftBagShow");
            }
        }
    }

    #endregion
}
