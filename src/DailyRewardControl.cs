/*
 * Runs a fourteen-day daily coin reward. Start waits in 30-second steps until the tutorial is over
 * or its fairy-tap step is done. It then loads the saved reward data, fills the day labels and
 * decides whether today's reward is open. Collecting opens a rewarded-ad screen with this object
 * as AdManager's responder and starts a countdown. OnUpdateConfirmed then pays the day's amount,
 * doubled when the ad succeeded, and advances collectCount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using LS;

public class DailyRewardControl : MonoBehaviour,IUpdateResponder
{
    #region Membar Variable
    public DailyRewardInfo data;

    [SerializeField]
    Button btnRewared;

    [SerializeField]
    Button btnCollectReward;

    [SerializeField]
    List<Image> dayCells;

    [SerializeField]
    List<TextMeshProUGUI> coinAmountsText;

    [SerializeField]
    TextMeshProUGUI nextRewardTimeText;

    [SerializeField]
    Sprite normalImg, redImg;

    [SerializeField]
    CoinCreater coinCreater;

    [SerializeField]
    ParticleSystem coinScatterEffect;
    /// <summary>
    /// Payout multiplier: 2 after a successful ad, otherwise 1.
    /// </summary>
    int rewarMul;
    #endregion

    IEnumerator Start()
    {
        // The check comes after the first wait, so the button appears no sooner than 30 s even
        // with no tutorial.
        do
        {
            yield return new WaitForSeconds(30f);
        } while (TutorialManager.inst.IsTutorial && !TutorialManager.inst.IsFairyTap());

        btnRewared.gameObject.SetActive(true);
        print("active Reward");
        data = PlayerProgress.Inst.Info.rewardInfo;
        setRewardValuseText();
        rewardChecker();
    }

    void setRewardValuseText()
    {
        // Once all 14 days are collected, the cycle restarts with rewardBonus one higher and every
        // amount multiplied by it; for example, a bonus of 2 turns 100..1400 into 200..2800.
        if (data.collectCount == 14)
        {
            data.collectCount = 0;
            data.rewardBonus += 1;
            rewardValuesUpgrade();
        }

        // Labels are matched by index, so coinAmountsText needs at least as many entries as
        // rewards.
        for (int i = 0; i < data.rewards.Count; i++)
        {
            coinAmountsText[i].text = GameManager.Inst.Formate(data.rewards[i]);
        }
    }

    private void rewardValuesUpgrade()
    {
        for (int i = 0; i < data.rewards.Count; i++)
        {
            data.rewards[i] = data.rewards[i] * data.rewardBonus;
        }
    }

    private void rewardChecker()
    {
        // resetDate runs first, so a missed day clears the cycle before today's availability is
        // judged.
        resetDate();
        if (data.nextRewardDate.Date.ToString() == "")
        {
            data.nextRewardDate = DateTime.Now;
            data.collectCount = 0;
        }

        // The reward is open only when the stored date is today; collecting moves that date to
        // tomorrow.
        if (data.nextRewardDate.Date == DateTime.Now.Date)
        {
            btnRewared.gameObject.SetActive(true);
            btnCollectReward.interactable = true;
        }
        else
            btnRewared.gameObject.SetActive(false);
    }

    public void resetDate()
    {
        // Counts the whole days between today and the stored date. A date from yesterday gives 1,
        // which wipes progress and restarts at bonus 1. After a collect the stored date is
        // tomorrow, which gives -1, so no reset happens.
        if (Mathf.Round(float.Parse((DateTime.Now.Date - data.nextRewardDate.Date).TotalDays.ToString())) >= 1)
        {
            data.collectCount = 0;
            data.nextRewardDate = DateTime.Now;
            data.rewardBonus = 1;
            data.rewards.Clear();
            FillListRewarValues();
        }
    }

    private void FillListRewarValues()
    {
        // Refills only an empty list: day i pays 100 × (i + 1), so the days run from 100 to 1400.
        if (data.rewards.Count == 0)
        {
            data.rewards.Clear();
            for (int i = 0; i < 14; i++)
            {
                data.rewards.Add(100 * (i + 1));
            }
            setRewardValuseText();
        }
    }

    public void showDailyRewardPopUp()
    {
        // The coroutine is started by name so that Close can stop it by the same name.
        StartCoroutine("scaleChange");
        SoundManager.inst.Play_ButtonPress();
        SoundManager.inst.PlayDailyRewardBoxOpen();
    }

    public void Close()
    {
        StopCoroutine("scaleChange");
        nextRewardTimeText.gameObject.SetActive(false);
    }

    public void CollecteDailyRewared()
    {
        AdManager.inst.updateResponder = this;
        // The amount is read at the current collectCount; payment happens later, in
        // OnUpdateConfirmed.
        LSEventManager.OpenRewardScreen("YOUR BONUS IS " + GameManager.Inst.Formate(data.rewards[data.collectCount]) + " COINS, IF YOU WATCH AD THEN DOUBLE YOUR LOOT", RewardedVideoID.Daily_Reward_Double);
        StartCoroutine("TimerStart");
        SoundManager.inst.Play_ButtonPress();
    }

    IEnumerator scaleChange()
    {
        float val = 1f;
        bool scaleUp = true;
        // Highlights the current day's cell and grows it by 0.005 a frame from 1 up to 1.1, which
        // takes about 20 frames.
        dayCells[data.collectCount].sprite = redImg;
        RectTransform card = dayCells[data.collectCount].rectTransform;

        while (scaleUp)
        {
            if (scaleUp)
            {
                val += 0.005f;
            }
            else
            {
                val -= 0.005f;
            }
            card.localScale = new Vector2(val, val);

            if (val >= 1.1f)
                scaleUp = false;

            yield return null;
        }
    }

    IEnumerator TimerStart()
    {
        print("timer active");
        nextRewardTimeText.gameObject.SetActive(true);
        // The target is midnight at the end of the stored date, captured once when the timer
        // starts.
        DateTime timerEnd = data.nextRewardDate.Date.AddDays(1);
        do
        {
            TimeSpan timeLeft = timerEnd.Subtract(DateTime.Now);
            nextRewardTimeText.text = (timeLeft.Hours).ToString("00") + ":" + (timeLeft.Minutes).ToString("00") + ":" + (timeLeft.Seconds).ToString("00");

            // Reopens the reward when the time left reaches zero. Realtime waits keep ticking even
            // when timeScale is 0.
            if (timeLeft.Hours <= 0 && timeLeft.Minutes <= 0 && timeLeft.Seconds <= 0)
            {
                nextRewardTimeText.gameObject.SetActive(false);
                btnCollectReward.interactable = true;
                btnRewared.gameObject.SetActive(true);
                StopCoroutine("TimerStart");
            }
            yield return new WaitForSecondsRealtime(1);
        }
        while (true);
    }

    public void OnUpdateConfirmed(bool isSuccess)
    {
        rewarMul = isSuccess ? 2 : 1;
        SoundManager.inst.PlayDailyRewardCoinCollecte();
        // The three coin totals get the multiplied amount, while data.Coin below gets the plain
        // amount.
        PlayerProgress.Inst.Info.TotalCoins += data.rewards[data.collectCount] * rewarMul;
        LSConfig.TOTAL_COINS += data.rewards[data.collectCount] * rewarMul;
        PlayerProgress.Inst.Info.TotalCollectedCoins += data.rewards[data.collectCount] * rewarMul;
        coinScatterEffect.Play();
        print("Reward Collect : " + data.rewards[data.collectCount]);
        dayCells[data.collectCount].sprite = normalImg;
        dayCells[data.collectCount].rectTransform.localScale = Vector2.one;
        // Moving the date to tomorrow keeps rewardChecker closed until then.
        data.nextRewardDate = DateTime.Now.AddDays(1);
        data.Coin += data.rewards[data.collectCount];
        // After the 14th collect the count is 14, which setRewardValuseText turns into a new bonus
        // cycle.
        data.collectCount++;
        setRewardValuseText();
        btnCollectReward.interactable = false;
        btnRewared.gameObject.SetActive(false);

        GameManager.ReloadData();

        // Restarts the highlight, now on the next day's cell.
        StartCoroutine("scaleChange");
    }
}
