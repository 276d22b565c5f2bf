/*
 * Runs a pop-up free-spin wheel. It listens to shared screen events to open and close itself,
 * shows the reward on each slot and a countdown to the next free spin, and credits coins or
 * diamonds when the wheel reports a win. The countdown and the alert badge both come from
 * PlayerProgress.Inst.Info.SpinTime, which holds a DateTime in binary form as a string, plus a
 * remotely set number of minutes. An empty SpinTime means a free spin is ready. A watched rewarded
 * video clears SpinTime through OnUpdateConfirmed, which makes the spin available again at once.
 */
using LS;
using TMPro;
using ToastPlugin;
using UnityEngine;
using UnityEngine.UI;
using static LSEventManager;

public class SpinWheelScreen : PopUpAnimation, IUpdateResponder
{
    Canvas canvas;
    [SerializeField] RectTransform content;
    [Header("Title Text")]
    [SerializeField] TextMeshProUGUI txtFreeSpinTitle;
    [SerializeField] SpinWheel spinWheel;
    [SerializeField] Button btnSpin;
    [SerializeField] GameObject btnAdReSpin;
    [SerializeField] TextMeshProUGUI txtSpinTimer;
    [SerializeField] GameObject spinAlertObj;
    [SerializeField] TextMeshProUGUI[] txtRewardAmount;
    /// <summary>
    /// Set from the spin click until the win event arrives; Back ignores every request while it is
    /// true.
    /// </summary>
    bool isSpinStart;
    double winPrice;
    /// <summary>
    /// Handle to the running countdown, kept so it can be stopped before a new one starts and when
    /// the screen closes.
    /// </summary>
    System.Collections.IEnumerator SpinTimerCor;
    /// <summary>
    /// Each subscription is removed in OnDisable, so a disabled screen gets no events; one win
    /// event both credits the prize and schedules the next alert.
    /// </summary>
    private void OnEnable()
    {
        OnOpenScreen += OpenScreen;
        OnBackClicked += Back;
        OnSpinWin += SpinWinPack;
        OnSpinWin += SpinAlertInvoke;
    }
    private void OnDisable()
    {
        OnOpenScreen -= OpenScreen;
        OnBackClicked -= Back;
        OnSpinWin -= SpinWinPack;
        OnSpinWin -= SpinAlertInvoke;
    }
    void Back(UIScreens scr)
    {
        // The guards run in this order: no closing mid-spin, only for this screen, and only while
        // the canvas is shown, so a hidden screen is not scaled down twice.
        if (isSpinStart) return;
        if (scr != UIScreens.SpinWheel)
            return;
        if (!canvas.enabled)
            return;
        CloseScreen();
    }
    private void Awake()
    {
        canvas = GetComponent<Canvas>();
    }
    private void Start()
    {
        isSpinStart = false;
        // Schedules the alert badge once at startup; later alerts are scheduled by SpinAlertInvoke
        // after each win.
        SpinAlert();
        SetLanguageTitleText();
    }
    void OpenScreen(UIScreens scr)
    {
        if (scr == UIScreens.SpinWheel)
        {
            SpinWheelDataSet();
            spinWheel.LightAnimationStart();
            canvas.enabled = true;
            // ScaleUp is started by its name as a string, so it must be a coroutine on this object
            // that takes a single argument.
            StartCoroutine("ScaleUp", content);
        }
    }
    public void OnClickSpin()
    {
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("Spin_btn");
        isSpinStart = true;
        // A pending alert is dropped because the player is spinning now.
        CancelInvoke("SpinAlertShow");
        SoundManager.inst.Play_ButtonPress();
        btnSpin.interactable = false;
        spinWheel.Spin();
    }

    public void CloseScreen()
    {
        SoundManager.inst.Play_ButtonPress();
        spinWheel.LightAnimationStop();
        StartCoroutine(ScaleDown(content, canvas));
        if (SpinTimerCor != null)
            StopCoroutine(SpinTimerCor);
    }
    void SetLanguageTitleText()
    {
        txtFreeSpinTitle.text = "FREE SPIN";
    }
    /// <summary>
    /// mul scales the chosen amount. Coin slots also scale with level: slot 0 with quantity 100 at
    /// LEVEL 5 and mul 2 gives RoundToInt(100 * 2.5 * 2) = 500. Slot 4 divides the level by 3, and
    /// diamond slots ignore the level. SpinWheelDataSet runs first, so the labels and the countdown
    /// are refreshed before the prize is credited.
    /// </summary>
    void SpinWinPack(SpinPackName val,int mul)
    {
        isSpinStart = false;
        SpinWheelDataSet();
        print(val + " is You Have win.");
        switch (val)
        {
            case SpinPackName.SPIN_COIN_PACK_SMALL:
                winPrice = Mathf.RoundToInt(PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[0].Quantity * (LSConfig.LEVEL / 2f) * mul);
                print(winPrice + " Coins Is Spin Win.");
                PlayerProgress.Inst.Info.TotalCoins += winPrice;
                LSConfig.TOTAL_COINS += winPrice;
                PlayerProgress.Inst.Info.TotalCollectedCoins += winPrice;
                GameManager.ReloadData();
                break;
            case SpinPackName.SPIN_COIN_PACK_BIG:
                winPrice = Mathf.RoundToInt(PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[4].Quantity * (LSConfig.LEVEL / 3f) * mul);
                print(winPrice + " Coins Is Spin Win.");
                PlayerProgress.Inst.Info.TotalCoins += winPrice;
                LSConfig.TOTAL_COINS += winPrice;
                PlayerProgress.Inst.Info.TotalCollectedCoins += winPrice;
                GameManager.ReloadData();
                break;
            case SpinPackName.SPIN_DIAMOND_PACK_SMALL:
                winPrice = PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[6].Quantity * mul;
                print(winPrice + " Diamonds Is Spin Win.");
                PlayerProgress.Inst.Info.TotalDiamonds += winPrice;
                LSConfig.TOTAL_DIAMONDS += winPrice;
                GameManager.ReloadDiamondData();
                break;
            case SpinPackName.SPIN_DIAMOND_PACK_BIG:
                winPrice = PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[2].Quantity * mul;
                print(winPrice + " Diamonds Is Spin Win.");
                PlayerProgress.Inst.Info.TotalDiamonds += winPrice;
                LSConfig.TOTAL_DIAMONDS += winPrice;
                GameManager.ReloadDiamondData();
                break;
            // The four power-up packs credit nothing in this method.
            case SpinPackName.SPIN_COIN_SHOWER:
                break;
            case SpinPackName.SPIN_MAGIC_FINGER:
                break;
            case SpinPackName.SPIN_SUPER_LOOT:
                break;
            case SpinPackName.SPIN_SUPER_SINGHAM:
                break;
        }
    }
    public void SpinWheelDataSet()
    {
        SetRewardAmount();
        // A non-empty SpinTime means a spin has been used, so the countdown restarts. The old
        // coroutine is stopped first so that two timers never write the label.
        if (PlayerProgress.Inst.Info.SpinTime != "")
        {
            if (SpinTimerCor != null)
                StopCoroutine(SpinTimerCor);
            StartCoroutine(SpinTimerCor = SpinTimer());
        }
        else
        {
            txtSpinTimer.text = "Free Spin Available.";
            btnSpin.interactable = true;
            btnAdReSpin.SetActive(false);
        }
    }
    System.Collections.IEnumerator SpinTimer()
    {
        btnSpin.interactable = false;
        // Convert.ToInt64 throws on text that is not a number, so SpinTime has to hold a value
        // written by DateTime.ToBinary.
        System.DateTime lastSpinTime = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerProgress.Inst.Info.SpinTime));
        System.DateTime nextOpenTime = lastSpinTime.AddMinutes(PlayerProgress.Inst.remoteData.Enter_SpinWheel_Open_Time_Minutes);

        // The wait is measured against local DateTime.Now; a value of zero or less skips the
        // countdown.
        System.TimeSpan Diff = nextOpenTime.Subtract(System.DateTime.Now);
        float diffSeconds = (float)Diff.TotalSeconds;
        print("Spin Last Time : " + lastSpinTime + " || Seconds : " + diffSeconds + " || Spin Next Open Time : " + nextOpenTime);
        if (diffSeconds > 0)
        {
            btnAdReSpin.SetActive(true);
            while (true)
            {
                System.TimeSpan TimerDiff = nextOpenTime.Subtract(System.DateTime.Now);
                // Hours come from TotalHours so they do not wrap after a day: 90 minutes left
                // shows "01:30:00", and 25 hours shows "25:00:00".
                txtSpinTimer.text = ((int)TimerDiff.TotalHours).ToString("00") + ":" + TimerDiff.Minutes.ToString("00") + ":" + TimerDiff.Seconds.ToString("00");
                if ((int)TimerDiff.TotalHours <= 0 && TimerDiff.Minutes <= 0 && TimerDiff.Seconds <= 0)
                {
                    txtSpinTimer.text = "Free Spin Available.";
                    btnSpin.interactable = true;
                    btnAdReSpin.SetActive(false);
                    StopCoroutine(SpinTimerCor);
                }
                // The label refreshes once per second.
                yield return new WaitForSeconds(1);
            }
        }
        else
        {
            txtSpinTimer.text = "Free Spin Available.";
            btnSpin.interactable = true;
            btnAdReSpin.SetActive(false);
        }
    }
    /// <summary>
    /// If no spin has been used yet, this method re-invokes itself every 10 s until the tutorial
    /// coin has been collected, then shows the alert after 10 more seconds. Otherwise the alert
    /// shows when the cooldown ends, or after 10 s if it has already ended.
    /// </summary>
    void SpinAlert()
    {
        if (PlayerProgress.Inst.Info.SpinTime == "")
        {
            if (!TutorialManager.inst.IsCoinCollected())
            {
                Invoke("SpinAlert", 10f);
                return;
            }
            Invoke("SpinAlertShow", 10f);
        }
        else
        {
            System.DateTime lastSpinTime = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerProgress.Inst.Info.SpinTime));
            System.DateTime nextOpenTime = lastSpinTime.AddMinutes(PlayerProgress.Inst.remoteData.Enter_SpinWheel_Open_Time_Minutes);
            System.TimeSpan DateDiff = nextOpenTime.Subtract(System.DateTime.Now);
            float diffSeconds = (float)DateDiff.TotalSeconds;
            print("<color=red>Show Spin Alert after " + diffSeconds + " Seconds </color>");
            if (diffSeconds > 0)
                Invoke("SpinAlertShow", diffSeconds);
            else
                Invoke("SpinAlertShow", 10f);
        }
    }
    void SpinAlertInvoke(SpinPackName nm,int val)
    {
        // The configured minutes are turned into seconds for Invoke: 30 minutes gives 1800 s.
        Invoke("SpinAlertShow", PlayerProgress.Inst.remoteData.Enter_SpinWheel_Open_Time_Minutes * 60);
    }
    void SpinAlertShow()
    {
        spinAlertObj.SetActive(true);
    }
    public void OnClickAdReSpinBtn()
    {
        SoundManager.inst.Play_ButtonPress();
        // An offline device gets a toast, and no ad is requested.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ToastHelper.ShowToast("No Internet Connectivity", false);
        }
        else
        {
            FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("ReSpin_btn");
            if (RGAdSupportManager.IsVideoAvailable(RewardedVideoID.Free_Spin.ToString()))
            {
                // This screen is set as the ad manager's updateResponder before the ad is shown;
                // OnUpdateConfirmed is this type's IUpdateResponder method.
                AdManager.inst.updateResponder = this;
                AdManager.inst.ShowRewardedVideoAd(RewardedVideoID.Free_Spin);
            }
            else
            {
                ToastHelper.ShowToast("Ad not ready,Try again.", false);
            }
        }
    }
    /// <summary>
    /// On success it stops the countdown and any pending alert, then empties SpinTime so that
    /// SpinWheelDataSet takes the free-spin branch and enables the spin button. On failure nothing
    /// changes.
    /// </summary>
    public void OnUpdateConfirmed(bool isSuccess)
    {
        if (isSuccess)
        {
            if (SpinTimerCor != null)
                StopCoroutine(SpinTimerCor);
            CancelInvoke("SpinAlertShow");
            PlayerProgress.Inst.Info.SpinTime = "";
            SpinWheelDataSet();
        }
    }
    /// <summary>
    /// Labels map to wheel slots by index. Slots 0 and 4 use the same level formula as SpinWinPack
    /// with mul 1, slots 2 and 6 show diamonds, and odd slots show power-up state. It needs at
    /// least eight labels and seven wheel data entries.
    /// </summary>
    private void SetRewardAmount()
    {
        txtRewardAmount[0].text = Mathf.RoundToInt(PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[0].Quantity * (LSConfig.LEVEL / 2f)).ToString();
        txtRewardAmount[4].text = Mathf.RoundToInt(PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[4].Quantity * (LSConfig.LEVEL / 3f)).ToString();
        txtRewardAmount[6].text = PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[6].Quantity.ToString();
        txtRewardAmount[2].text = PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[2].Quantity.ToString();

        txtRewardAmount[1].text = IsPowerUpStatus(PlayerProgress.Inst.Info.powerups[(int)LSPowerUp.CoinShower].isActive);
        txtRewardAmount[3].text = IsPowerUpStatus(PlayerProgress.Inst.Info.powerups[(int)LSPowerUp.MagicFingers].isActive);
        txtRewardAmount[5].text = IsPowerUpStatus(PlayerProgress.Inst.Info.powerups[(int)LSPowerUp.SuperLoot].isActive);
        txtRewardAmount[7].text = IsPowerUpStatus(PlayerProgress.Inst.Info.powerups[(int)LSPowerUp.SuperSingham].isActive);
    }
    /// <summary>
    /// Gives "Activate" for an inactive power-up and "1 Level Up" for an active one.
    /// </summary>
    string IsPowerUpStatus(bool val)
    {
        if(!val)
         return "Activate";
        else
        return "1 Level Up";
    }
}
