using System;
using LS;
using UnityEngine;
using Xunit;

/// <summary>
/// The timed rewards from the host: the daily claim, the spin wheel, the gift bag, and the rewarded-ad
/// doubling they offer (with its no-internet refusal).
/// </summary>
public class RewardTests
{
    static double Coins() { return LSConfig.TOTAL_COINS; }

    /// <summary>Every weight on the table's first entry (the small coin pack: 100 × LEVEL/2), so the pick is known.</summary>
    static void OnlySmallCoinPack()
    {
        foreach (SpinWheelData d in PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData) d.Probablity = 0;
        PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[0].Probablity = 100;
    }

    /// <summary>A player past the tutorial coin: the gift bag falls once its first timer runs out.</summary>
    static void GiftBagFallen()
    {
        Play.FreshNoTutorial();
        OnlySmallCoinPack();
        PlayerPrefs.SetInt("IsCoinCollect", 1);
        Play.Do("wait 22", "tap GiftBag", "wait 2");
        Assert.Contains("Congratulation, You Won 50 Coins.", Play.Text("GiftRewardAnimation/showWinText/txtMsg"));
    }

    [Fact]
    public void DailyClaimPaysOnceADay()
    {
        Play.FreshNoTutorial();
        DailyRewardInfo data = PlayerProgress.Inst.Info.rewardInfo;
        PlayerProgress.Inst.Info.diamondEarningData.TotalWatchedAds = 4;
        Play.Do("wait 25", "click LSUIManager.OpenDailyReward", "click DailyRewardControl.CollecteDailyRewared", "wait 1");
        Assert.StartsWith("YOUR BONUS IS 50 COINS", Play.Text("RewardAdsScreen/txtmsg"));
        // The ad doubles the bonus; as the fifth ad it earns diamonds, offered once the bonus dialog has closed.
        Play.Do("click RewardAdsScreen.OnYesNoClicked true", "wait 3");
        Assert.Equal(100, Coins());
        Assert.StartsWith("You earned 25 Diamonds", Play.Text("RewardAdsScreen/txtmsg"));
        Play.Do("click RewardAdsScreen.OnYesNoClicked true", "wait 1");
        Assert.Equal(50, LSConfig.TOTAL_DIAMONDS);
        Assert.Equal(1, data.collectCount);
        Assert.Equal(DateTime.Now.Date.AddDays(1), data.nextRewardDate.Date);
        Play.Do("click DailyRewardControl.CollecteDailyRewared", "wait 1");
        Assert.Contains("click: the button of DailyRewardControl.CollecteDailyRewared is off", Play.Log.ToString());
        Assert.Equal(100, Coins());
    }

    [Fact]
    public void FourteenthDailyClaimStartsTheNextCycle()
    {
        Play.FreshNoTutorial();
        DailyRewardInfo data = PlayerProgress.Inst.Info.rewardInfo;
        Play.Do("wait 25");
        data.collectCount = 13;
        Play.Do("click LSUIManager.OpenDailyReward", "click DailyRewardControl.CollecteDailyRewared", "click RewardAdsScreen.OnYesNoClicked false", "wait 1");
        Assert.DoesNotContain("Exception", Play.Log.ToString());
        Assert.Equal(700, Coins());
        Assert.Equal(0, data.collectCount);
        Assert.Equal(2, data.rewardBonus);
        Assert.Equal("100", Play.Text("coinAmountsText[0]"));
    }

    [Fact]
    public void SpinPaysThePrizeAndWaitsForTheNextFreeSpin()
    {
        Play.FreshNoTutorial();
        OnlySmallCoinPack();
        // Closed and opened again, the screen's wheel turns 8 s and rests 3 s: the first opening's turns stop.
        Play.Do("click LSUIManager.OnClickFreeRewardScreenOpen", "wait 2", "back", "wait 1", "click LSUIManager.OnClickFreeRewardScreenOpen", "wait 8.5");
        Transform wheel = UnityEngine.Object.FindObjectOfType<SpinBtnAnimate>().transform;
        float rest = wheel.eulerAngles.z;
        Play.Do("wait 0.5");
        Assert.Equal(rest, wheel.eulerAngles.z);
        Play.Do("click FreeRewardsScreen.OnClickSpinWheelScreenOpen", "wait 1");
        Assert.Equal("Free Spin Available.", Play.Text("SpinWheelScreen/txtSpinTimer"));
        Play.Do("click SpinWheelScreen.OnClickSpin", "wait 4");
        Assert.Equal("Congratulation, You Won 50 Coins.", Play.Text("SpinRewardAnimation/showWinText/txtMsg"));
        // The continue button goes with its panel: a second press pays nothing.
        Play.Do("click SpinRewardAnimation.OnclickTapToCountinue", "wait 2", "click SpinRewardAnimation.OnclickTapToCountinue", "wait 1");
        Assert.Equal(50, Coins());
        Assert.Matches(@"^00:59:\d\d$", Play.Text("SpinWheelScreen/txtSpinTimer"));
        Play.Do("click SpinWheelScreen.OnClickSpin");
        Assert.Contains("click: the button of SpinWheelScreen.OnClickSpin is off", Play.Log.ToString());

        // An ad gives a spin now; an entry of weight 0 never wins, also on a draw of 0 (seed 1).
        Play.Do("click SpinWheelScreen.OnClickAdReSpinBtn", "wait 1");
        PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[0].Probablity = 0;
        PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[4].Probablity = 1;
        UnityEngine.Random.InitState(1);
        Play.Do("click SpinWheelScreen.OnClickSpin", "wait 4");
        Assert.Equal("Congratulation, You Won 167 Coins.", Play.Text("SpinRewardAnimation/showWinText/txtMsg"));
    }

    [Fact]
    public void GiftPaysThePrizeAndWaitsForTheNextBag()
    {
        GiftBagFallen();
        Play.Do("click GiftRewardAnimation.OnclickTapToCountinue", "wait 1");
        Assert.Equal(50, Coins());
        Play.Do("click LSUIManager.OnClickFreeRewardScreenOpen", "click FreeRewardsScreen.OnClickGiftBagScreenOpen", "wait 1");
        Assert.Matches(@"^00:29:\d\d$", Play.Text("GiftBoxScreen/txtTimer"));
        Play.Do("click GiftBoxScreen.OnClickTimerSpeedUp", "wait 1");
        Assert.Matches(@"^00:19:\d\d$", Play.Text("GiftBoxScreen/txtTimer"));
    }

    [Fact]
    public void WatchedAdDoublesThePrizeAndOfflineGivesTheToast()
    {
        GiftBagFallen();
        Play.Do("offline", "click GiftRewardAnimation.OnWatchAdClick", "wait 1");
        Assert.Contains("[toast] No Internet Connectivity", Play.Log.ToString());
        Assert.Equal(0, Coins());
        Play.Do("online", "click GiftRewardAnimation.OnWatchAdClick", "wait 1");
        Assert.Equal(100, Coins());
    }
}
