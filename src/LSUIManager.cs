/*
 * Serves as a scene-wide singleton for the main battle HUD: the coin and diamond labels, the
 * villain progress bar and HP text, the boss countdown and the HUD button handlers. The currency
 * methods write to both PlayerProgress.Inst.Info and the LSConfig totals before refreshing the
 * labels and asking GameManager to reload. The boss and villain displays are animated by
 * coroutines kept in fields, so each new request stops the running one before starting again.
 * Button handlers forward to VillainsCharacter.inst or to LSEventManager.OpenScreen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using LS;
using ToastPlugin;

public class LSUIManager : MonoBehaviour
{
    public static LSUIManager inst;
    internal IUpdatedResponder uiUpdateResponder;

    #region Classes
    public LSLevelScreenViewController lSLevelScreenViewController;
    public DamageUpgradeController damageUpgradeController;
    #endregion

    #region Public fields
    [SerializeField]
    private TextMeshProUGUI Coin;
    [SerializeField]
    private TextMeshProUGUI diamonds;
    [SerializeField]
    public Transform coinTargetPos;
    [SerializeField]
    public Transform diamondTargetPos;
    [SerializeField]
    public AnimationCurve PopUpAnimationCurve;

    [SerializeField]
    private TextMeshProUGUI scrollContentCoin;
    [SerializeField]
    private TextMeshProUGUI scrollContentDiamonds;

    [SerializeField]
    private int coin;

    [SerializeField]
    public Sprite btnEnableLevelUp;
    [SerializeField]
    public Sprite btnDisableLevelUp;

    [SerializeField]
    public Slider VillainProgresBar;

    [SerializeField]
    private TextMeshProUGUI VillainCounterText;
    [SerializeField]
    private TextMeshProUGUI villainHpText;

    [SerializeField]
    private TextMeshProUGUI txtBossTimer;

    [SerializeField]
    private Image imgBossTimer;

    public Button btnLeaveBattle, btnFightBoss;

    [SerializeField]
    public TextMeshProUGUI txtIdleIncome;
    #endregion

    public TextGenrater TG;
    internal Hashtable heros;

    public LittleShinghamCell lsCell;

    public int heroActiveIndex;

    #region Events

    public delegate void CoinCollecte();
    public static event CoinCollecte OnCoinCollecte;

    public static event System.Action<int> OnClickedPowerButton;

    #endregion

    #region Coroutine
    private IEnumerator villainProgressBarCortn;
    private IEnumerator BossTimer;
    #endregion

    private float t1;

    #region Unity Functions
    private void Awake()
    {
        // inst is assigned in Awake so that other components can reach it from their Start.
        inst = this;
        heros = new Hashtable();
    }

    private void Start()
    {
        // Only coins are copied from the saved progress here; diamonds are read from
        // LSConfig.TOTAL_DIAMONDS as it stands.
        LSConfig.TOTAL_COINS = PlayerProgress.Inst.Info.TotalCoins;
    }
    #endregion

    #region Public Methods

    public void SetCoinText()
    {
        // Each currency is shown in two places, the header and the scroll panel, and both are set
        // from the LSConfig totals.
        Coin.text = GameManager.Inst.Formate(LSConfig.TOTAL_COINS);
        scrollContentCoin.text = GameManager.Inst.Formate(LSConfig.TOTAL_COINS);
        scrollContentDiamonds.text = GameManager.Inst.Formate(LSConfig.TOTAL_DIAMONDS);
        diamonds.text = GameManager.Inst.Formate(LSConfig.TOTAL_DIAMONDS);
    }

    public void AddCoin(int n)
    {
        // The spendable total, its LSConfig mirror and the lifetime collected count all rise by n.
        PlayerProgress.Inst.Info.TotalCoins += n;
        LSConfig.TOTAL_COINS += n;
        PlayerProgress.Inst.Info.TotalCollectedCoins += n;
        SetCoinText();
        GameManager.ReloadData();
    }

    public void AddDiamonds(int n)
    {
        PlayerProgress.Inst.Info.TotalDiamonds += n;
        LSConfig.TOTAL_DIAMONDS += n;

        SetCoinText();
        GameManager.ReloadDiamondData();
    }

    public void RemoveDiamonds(int n)
    {
        // Both totals are reduced by n as given, so an amount larger than the balance leaves them
        // negative.
        PlayerProgress.Inst.Info.TotalDiamonds -= n;
        LSConfig.TOTAL_DIAMONDS -= n;

        SetCoinText();
        GameManager.ReloadDiamondData();
    }

    public void SetVillainCounterText(int val)
    {
        // The counter is written as the value over a fixed 8, for example "3/8".
        VillainCounterText.text = val + "/8";
    }

    public void fillVillainProgresBar(double _fillAmount, double curretHp)
    {
        if (villainProgressBarCortn != null)
            StopCoroutine(villainProgressBarCortn);
        StartCoroutine(villainProgressBarCortn = fillVillainProgresBarAnimation((float)_fillAmount));

        // A positive HP is rounded to a whole number before formatting, and zero or negative HP
        // shows "HP 0".
        if(curretHp > 0)
            villainHpText.text = "HP " + GameManager.Inst.Formate(Mathf.Round((float)curretHp));
        else
            villainHpText.text = "HP 0";
    }

    double tDps;
    /// <summary>
    /// LSDPS counts at a third of its value. Example: LSDPS 300 and FriendsDPS 50 give 150 DPS, so
    /// a 9000 HP boss gets a 60 s timer; zero total DPS gives the 30 s minimum.
    /// </summary>
    public void CalculateBossKillTime(double bHP)
    {
        tDps = (PlayerProgress.Inst.Info.LSDPS / 3 + PlayerProgress.Inst.Info.FriendsDPS);

        // This logs the parts of the calculation to the Unity console, using rich-text colour
        // tags.
        print("<color=white>" + "LSDPS : " + PlayerProgress.Inst.Info.LSDPS / 3
            + " FriednsDPS : " + PlayerProgress.Inst.Info.FriendsDPS + " Total DPS : "
            + tDps + " BossHP : " + bHP + " Timer : " + bHP / tDps + "</color>");

        if (BossTimer != null)
            StopCoroutine(BossTimer);
        // With zero total DPS the duration passed is 0, which BossKilTimer raises to its 30 s
        // minimum.
        StartCoroutine(BossTimer = BossKilTimer(tDps > 0 ? (float)(bHP / tDps) : 0));
    }

    public void HideBossTimer()
    {
        if (BossTimer != null)
            StopCoroutine(BossTimer);

        imgBossTimer.fillAmount = 0;
        txtBossTimer.text = "";
    }

    IEnumerator BossKilTimer(float duration)
    {
        // Minimum time is should be 30s 
        if (duration < 30)
            duration = 30;

        t1 = 0;
        // The label counts down by wall-clock time to a fixed end moment, while the fill is driven
        // by scaled game time in t1. The two can drift if Time.timeScale differs from 1.
        var date = DateTime.Now;
        date = date.AddSeconds(duration);
        TimeSpan time = date.Subtract(DateTime.Now);

        imgBossTimer.fillAmount = 1;

        while (t1 < duration)
        {
            t1 += Time.deltaTime;

            time = date.Subtract(DateTime.Now);
            // TimeSpan.Minutes excludes whole hours, so a duration of 90 s shows about 01:30, but
            // one of 3700 s shows only 01:40.
            txtBossTimer.text = time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");

            imgBossTimer.fillAmount = Mathf.Lerp(1, 0, t1 / duration);
            yield return null;
        }

        txtBossTimer.text = "";
        imgBossTimer.fillAmount = 0;
        // The boss is reported as still alive only when the countdown runs out. HideBossTimer
        // stops the coroutine without this call.
        VillainsCharacter.inst.BossIsLive();
    }

    public void OnFightBossBtnClicked()
    {
        // Both battle buttons stop taking clicks after either one is pressed, and only the pressed
        // button is hidden.
        btnLeaveBattle.interactable = btnFightBoss.interactable = false;
        btnFightBoss.gameObject.SetActive(false);
        VillainsCharacter.inst.FightBoss();
    }

    public void OnLeaveBattleBtnClicked()
    {
        btnLeaveBattle.interactable = btnFightBoss.interactable = false;
        btnLeaveBattle.gameObject.SetActive(false);
        VillainsCharacter.inst.LeaveBattle();
    }

    public void coinCollectCompleteAnimation()
    {
        // iTween's punch scale briefly enlarges the coin icon by up to 0.8 on x and y for one
        // second, then returns it to its original size.
        iTween.PunchScale(coinTargetPos.gameObject, new Vector3(.8f, .8f, 0), 1f);
    }

    public void diamondCollectCompleteAnimation()
    {
        iTween.PunchScale(diamondTargetPos.gameObject, new Vector3(.8f, .8f, 0), 1f);
    }

    public void SetHeroActiveCellIndex(GameObject heroCell)
    {
        // Cells are placed at a running index, so the first call puts a cell at sibling 0, the
        // next at 1, and so on in call order.
        heroCell.transform.SetSiblingIndex(heroActiveIndex);
        heroActiveIndex++;
    }

    #endregion

    #region Btn Action

    public void OpenSettings()
    {
        // Each HUD button plays the press sound before asking LSEventManager to open its screen.
        SoundManager.inst.Play_ButtonPress();
        LSEventManager.OpenScreen(UIScreens.Settings);
    }

    public void OpenProfile()
    {
        SoundManager.inst.Play_ButtonPress();
        LSEventManager.OpenScreen(UIScreens.Profile);
    }

    public void OpenDailyReward()
    {
        SoundManager.inst.Play_ButtonPress();
        LSEventManager.OpenScreen(UIScreens.DailyReward);
    }

    #endregion

    #region Private Methods

    IEnumerator fillVillainProgresBarAnimation(float fillAmount)
    {
        float animationTime = 0.3f;
        float elapsed = 0;
        // The bar starts from its current value, so a fill interrupted by a new call continues
        // from where it stopped and does not jump.
        float oldAmount = VillainProgresBar.value;
        while (elapsed < animationTime)
        {
            var t = elapsed / animationTime;
            VillainProgresBar.value = Mathf.Lerp(oldAmount, fillAmount, t);
            elapsed += Time.deltaTime;
            yield return 0;
        }
        // The last frame's lerp stops short of the target, so the value is snapped to it.
        VillainProgresBar.value = fillAmount;
    }

    public void OnClcikedUIPowerUp(int id)
    {
        // The tapped power-up id is passed on to the subscribers of OnClickedPowerButton.
        OnClickedPowerButton(id);
    }
    #endregion

    #region LeaderBoard

    // Buttons
    public void OnClickFBLeaderBoard()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // Without a network connection a toast is shown and neither screen opens.
            ToastHelper.ShowToast("No Internet Connectivity", false);
            return;
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so a player who never logged in is sent
        // to the login screen. The analytics event is recorded only on the leaderboard path.
        if (PlayerPrefs.GetInt("FBLoggedIn") == 1)
        {
            FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("FB_LeaderBoard_Show_btn");
            LSEventManager.OpenScreen(UIScreens.FBLeaderBoard);
        }
        else
            LSEventManager.OpenScreen(UIScreens.FBLogin);
    }

    public void OnClickFreeRewardScreenOpen()
    {
        LSEventManager.OpenScreen(UIScreens.FreeRewards);
    }
    #endregion
}
