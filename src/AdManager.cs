/*
 * Wraps the ad mediation calls for banners, rewarded videos and interstitials behind one scene
 * object that publishes itself in the static inst field during Awake. The show methods pass the
 * enum value's name as the placement key. The result callbacks turn that key back into an enum and
 * report the outcome through updateResponder.OnUpdateConfirmed. updateResponder must therefore be
 * assigned before any rewarded or interstitial result arrives. Awake reads PlayerProgress.Inst, so
 * that singleton has to exist first. Start then preloads one interstitial, unless ads were
 * removed.
 */
using UnityEngine.SceneManagement;
using ZalreLia.AdMediation;
using UnityEngine;
using System;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Points at the most recently awakened instance; a second AdManager in a later scene replaces
    /// it.
    /// </summary>
    public static AdManager inst;

    /// <summary>
    /// Receives true or false for every rewarded and interstitial outcome, and also when an
    /// interstitial is skipped. No path checks it for null.
    /// </summary>
    internal IUpdateResponder updateResponder;
    /// <summary>
    /// Holds the placement most recently passed to ShowRewardedVideoAd; the callback reads its key
    /// from adReqInfo instead.
    /// </summary>
    public RewardedVideoID currentRewardedID;
    public IntertestialAdID currentIntertestialID;
    public bool IsNoAdPurchased;

    public void Awake()
    {
        Debug.Log("AdsManager Awake call");

        inst = this;
        // An absent key reads as 0, so the flag is written as 1 only on the first launch and is
        // never changed afterwards.
        if (PlayerPrefs.GetInt("GameLaunched") == 0)
        {
            PlayerPrefs.SetInt("GameLaunched", 1);
        }
        // This copy is cached once. Start relies on it, while ShowIntertestialAd reads the live
        // PlayerProgress value each time.
        IsNoAdPurchased = PlayerProgress.Inst.Info.IsAdsRemove;

    }

    void Start()
    {
        Debug.Log("AdsManager Start call");

        if (IsNoAdPurchased)
            return;
        // The placement key is the enum member's name, for example "Diamond_Reward_Collect",
        // matching the ToEnum conversion in HandleIntertestialAD.
        RGAdSupportManager.PreloadInterstitialAd(IntertestialAdID.Diamond_Reward_Collect.ToString(), OnAdRequestResult);
    }

    public void DestroyBanner()
    {
        RGIronSourceManager.DestroyBannerAd();
    }

    /// <summary>
    /// The preload result is accepted and ignored; nothing here retries a failed preload.
    /// </summary>
    public void OnAdRequestResult(AdRequestInfo adReqInfo)
    {
    }

    public bool VideoAdAvailablity(RewardedVideoID videoID)
    {
        return RGAdSupportManager.IsVideoAvailable(videoID.ToString());
    }

    public void ShowBannerAd(BannerID bannerAd)
    {
        {
            // Destroying first keeps a single banner on screen when this is called repeatedly;
            // load must precede display.
            RGIronSourceManager.DestroyBannerAd();
            RGIronSourceManager.LoadBannerAd(bannerAd.ToString(), IronSourceBannerPosition.BOTTOM);

            RGIronSourceManager.DisplayBannerAd();
        }
    }
    public void ShowRewardedVideoAd(RewardedVideoID rewardedVideo)
    {
        Log("Show Video Ad : " + rewardedVideo.ToString());
        // Recorded before the show call, so the field reflects this request even if the callback
        // fires immediately.
        currentRewardedID = rewardedVideo;
        RGAdSupportManager.ShowVideoRewardAd(rewardedVideo.ToString(), HandleRewardedVideoCallback);
    }
    private void Log(string msg)
    {
        Debug.Log("<color=blue>" + msg + "</color>");
    }
    private void FailLog(string m)
    {
        Debug.Log("<color=red>" + m + "</color>");
    }
    public void HandleRewardedVideoCallback(AdRequestInfo adReqInfo)
    {
        Log(adReqInfo.ToString());
        Log("Is Success : " + adReqInfo.IsRequestSuccessfull + " || Is Fail : " + adReqInfo.IsRequestFailed + " || Relese reward : " + adReqInfo.ShouldReleaseReward);
        // The reward path runs when either the request succeeded or the SDK says to release the
        // reward, so a request marked failed but releasable still counts as watched.
        if (adReqInfo.IsRequestSuccessfull || adReqInfo.ShouldReleaseReward)
        {
            // The switch only logs. Granting the doubled reward is left to updateResponder, and a
            // key outside these cases logs nothing.
            switch (LSEventManager.ToEnum<RewardedVideoID>(adReqInfo.PlacementKey))
            {
                case RewardedVideoID.Daily_Reward_Double:
                    Log("Success Dialy Bonuse Reward Double Earning");
                    break;
                case RewardedVideoID.Monkey_Loot_Double:
                    Log("Success Monkey Loot Double Reward");
                    break;
                case RewardedVideoID.Game_Income_Double:
                    Log("Success Game Income Double");
                    break;
                case RewardedVideoID.Villain_Kill_Diamond_Double:
                    Log("Success Number_Of_Villian_Killed_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.Game_Level_Diamond_Double:
                    Log("Success Number_Of_Game_Level_Reached_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.All_Friends_Activated_double:
                    Log("Success All_Friends_Activated_Reward_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.All_Skills_Activated_Double:
                    Log("Success All_Skill_Activated_Reward_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.Friends_Level_Reached_Double:
                    Log("Success Heros_Level_Reached_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.Fairy_Loot_Diamond_Double:
                    Log("Success Number_Of_Fairy_Loot_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.Skill_Used_Reward_Double:
                    Log("Success Number_Of_Skill_Used_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.Watch_Ad_Diamond_Double:
                    Log("Success Number_Of_Watch_Ad_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.Singham_Level_Diamond_Double:
                    Log("Success Singham_Level_Reached_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.Skill_Level_Reached_Double:
                    Log("Success Skills_Level_Reached_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.Free_Spin:
                    Log("Success Free_Spin");
                    break;
                case RewardedVideoID.Free_Spin_Reward_Double:
                    Log("Success Free_Spin_Reward_Double");
                    break;
                case RewardedVideoID.Free_Gift:
                    Log("Success Free_Gift");
                    break;
                case RewardedVideoID.Free_Gift_Reward_Double:
                    Log("Success Free_Gift_Reward_Double");
                    break;
            }
            // The responder is told first. The watched-ads total is then incremented before
            // DiamondsEarningHandler.WatchedAds runs, so the handler sees the new count.
            updateResponder.OnUpdateConfirmed(true);
            PlayerProgress.Inst.Info.diamondEarningData.TotalWatchedAds++;
            DiamondsEarningHandler.inst.WatchedAds();
        }
        else
        {
            Debug.Log("Fail reward.");

            // On failure the responder hears false before the placement-specific message is
            // logged, and neither the counter nor the earning handler changes.
            updateResponder.OnUpdateConfirmed(false);
            switch (LSEventManager.ToEnum<RewardedVideoID>(adReqInfo.PlacementKey))
            {
                case RewardedVideoID.Daily_Reward_Double:
                    FailLog("Failed Dialy Bonuse Reward Double Earning");
                    break;
                case RewardedVideoID.Monkey_Loot_Double:
                    FailLog("Failed Monkey Loot Double Reward");
                    break;
                case RewardedVideoID.Game_Income_Double:
                    FailLog("Failed Game Income Double");
                    break;
                case RewardedVideoID.Villain_Kill_Diamond_Double:
                    FailLog("Failed Number_Of_Villian_Killed_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.Game_Level_Diamond_Double:
                    FailLog("Failed Number_Of_Game_Level_Reached_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.All_Friends_Activated_double:
                    FailLog("Failed All_Friends_Activated_Reward_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.All_Skills_Activated_Double:
                    FailLog("Failed All_Skill_Activated_Reward_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.Friends_Level_Reached_Double:
                    FailLog("Failed Heros_Level_Reached_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.Fairy_Loot_Diamond_Double:
                    FailLog("Failed Number_Of_Fairy_Loot_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.Skill_Used_Reward_Double:
                    FailLog("Failed Number_Of_Skill_Used_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.Watch_Ad_Diamond_Double:
                    FailLog("Failed Number_Of_Watch_Ad_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.Singham_Level_Diamond_Double:
                    FailLog("Failed Singham_Level_Reached_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.Skill_Level_Reached_Double:
                    FailLog("Failed Skills_Level_Reached_Diamond_Reward_Double");
                    break;
                case RewardedVideoID.Free_Spin:
                    FailLog("Failed Free_Spin");
                    break;
                case RewardedVideoID.Free_Spin_Reward_Double:
                    FailLog("Failed Free_Spin_Reward_Double");
                    break;
                case RewardedVideoID.Free_Gift:
                    FailLog("Failed Free_Gift");
                    break;
                case RewardedVideoID.Free_Gift_Reward_Double:
                    FailLog("Failed Free_Gift_Reward_Double");
                    break;
            }
        }
    }

    public void ShowIntertestialAd(IntertestialAdID intertestialAd)
    {
        // There are three outcomes. With ads removed, or with no interstitial ready, the responder
        // gets false at once; otherwise the ad is shown and the result arrives in
        // HandleIntertestialAD.
        if (!PlayerProgress.Inst.Info.IsAdsRemove)
            if (RGAdSupportManager.IsInterstitialAvailable(intertestialAd.ToString()))
            {
                currentIntertestialID = intertestialAd;
                RGAdSupportManager.ShowInterstitialAd(intertestialAd.ToString(), HandleIntertestialAD);
            }
            else
            {
                inst.updateResponder.OnUpdateConfirmed(false);
            }
        else
        {
            inst.updateResponder.OnUpdateConfirmed(false);
        }
    }



    void HandleIntertestialAD(AdRequestInfo adReqInfo)
    {
        print("Call Intersitiale call back.");
        // False is reported on every interstitial callback, success or not, so interstitials never
        // confirm an update. Success only adds a log line for the Diamond_Reward_Collect
        // placement.
        inst.updateResponder.OnUpdateConfirmed(false);
        if (adReqInfo.IsRequestSuccessfull)
        {
            IntertestialAdID intertestialAdID = LSEventManager.ToEnum<IntertestialAdID>(adReqInfo.PlacementKey);
            if (intertestialAdID == IntertestialAdID.Diamond_Reward_Collect)
            {
                Debug.Log("Diamonds Reward Collect success");
            }
        }
    }


}
