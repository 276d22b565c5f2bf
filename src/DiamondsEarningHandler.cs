using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pays diamonds for the milestones set in remoteData.DER_Info and counted in
/// Info.diamondEarningData, then offers each payout doubled through its rewarded video. It also
/// runs the Doom (double income) boost: OnDoomActivate(true) starts it and, DoomActivatedTime
/// minutes later, OnDoomActivate(false) ends it.
/// </summary>
public class DiamondsEarningHandler : MonoBehaviour, IUpdateResponder
{
    public static DiamondsEarningHandler inst;

    /// <summary>
    /// True when the boost starts, false when it ends or the ad for it was not watched.
    /// </summary>
    public static event Action<bool> OnDoomActivate;

    [SerializeField]
    private Doom doom;
    [SerializeField]
    private RewardAdsScreen rewardAdsScreen;

    // Payouts already credited and waiting for their "double it" offer; one offer shows at a time.
    private Queue<KeyValuePair<int, RewardedVideoID>> pendingOffers = new Queue<KeyValuePair<int, RewardedVideoID>>();
    private IEnumerator offerRoutine;
    private bool isWaitingAnswer;
    private int offeredAmount;

    #region Unity Functions
    private void Awake()
    {
        inst = this;
    }
    #endregion

    #region Doom
    public void DoomOnTap()
    {
        doom.OnPointerDown();
    }

    public void OnDoomActivated(bool isSuccess)
    {
        if (isSuccess)
        {
            RaiseDoomActivate(true);
            // A second boost restarts the countdown instead of ending at the first one's time.
            StopCoroutine("DoomTimeOut");
            StartCoroutine("DoomTimeOut");
        }
        else
        {
            // Doom schedules Miss Tara's next visit on false.
            RaiseDoomActivate(false);
        }
    }

    IEnumerator DoomTimeOut()
    {
        yield return new WaitForSeconds(60f * PlayerProgress.Inst.remoteData.DoomActivatedTime);
        RaiseDoomActivate(false);
    }

    private void RaiseDoomActivate(bool isActive)
    {
        if (OnDoomActivate != null)
        {
            OnDoomActivate(isActive);
        }
    }
    #endregion

    #region Milestones
    /// <summary>
    /// Every targetVal kills pays; IdleIncome can add many kills at once, so every target passed
    /// is paid together.
    /// </summary>
    public void VillainKill()
    {
        PassTargets(DE_Name.NumberOfVillainKill, PlayerProgress.Inst.Info.TotalVillainKill, ref PlayerProgress.Inst.Info.diamondEarningData.VillainKillReached, RewardedVideoID.Villain_Kill_Diamond_Double);
    }

    public void LevelCompelet()
    {
        PassTargets(DE_Name.NumberOfGameLevelReached, PlayerProgress.Inst.Info.Level, ref PlayerProgress.Inst.Info.diamondEarningData.LevelReached, RewardedVideoID.Game_Level_Diamond_Double);
    }

    /// <summary>
    /// Pays every target the count has passed and moves the saved target on by targetVal each time.
    /// </summary>
    private void PassTargets(DE_Name name, double count, ref int reached, RewardedVideoID videoID)
    {
        DE_Info de = GetInfo(name);
        if (de.targetVal <= 0)
            return;
        if (reached <= 0)
            reached = de.targetVal;

        int amount = 0;
        while (count >= reached)
        {
            amount += GetReward(reached, de.rewardMul);
            reached += de.targetVal;
        }
        Pay(amount, videoID);
    }

    /// <summary>
    /// Called after TotalMonkeyLoot is raised by one.
    /// </summary>
    public void FairyLoot()
    {
        CountReached(DE_Name.NumberOfFairyLoot, PlayerProgress.Inst.Info.diamondEarningData.TotalMonkeyLoot, RewardedVideoID.Fairy_Loot_Diamond_Double);
    }

    /// <summary>
    /// Called after TotalWatchedAds is raised by one.
    /// </summary>
    public void WatchedAds()
    {
        CountReached(DE_Name.NumberOfWatchedAds, PlayerProgress.Inst.Info.diamondEarningData.TotalWatchedAds, RewardedVideoID.Watch_Ad_Diamond_Double);
    }

    public void SKillTotalUsed(int total)
    {
        CountReached(DE_Name.NumberOfSkillUsed, total, RewardedVideoID.Skill_Used_Reward_Double);
    }

    /// <summary>
    /// Level callers pass the level before the upgrade and the levels added, so every multiple of
    /// the step passed by this upgrade pays.
    /// </summary>
    public void SinghamLevelReached(int oldLevel, int levelsAdded)
    {
        DE_Info de = GetInfo(DE_Name.SinghamLevelReached);
        Pay(GetStepReward(oldLevel, levelsAdded, de.targetVal, de.rewardMul), RewardedVideoID.Singham_Level_Diamond_Double);
    }

    public void FriendsUpgradeLevel(LS.LSHeros hero, int oldLevel, int levelsAdded)
    {
        DiamondEarningRemoteInfo der = PlayerProgress.Inst.remoteData.DER_Info;
        foreach (HeroLevelReached h in der.HeroLvlReached)
        {
            if (h.typ == hero)
            {
                Pay(GetStepReward(oldLevel, levelsAdded, h.lvl, der.HeroDiamondMul), RewardedVideoID.Friends_Level_Reached_Double);
                return;
            }
        }
    }

    public void SkillsUpgradeLevel(LS.LSSkills skill, int oldLevel, int levelsAdded)
    {
        DiamondEarningRemoteInfo der = PlayerProgress.Inst.remoteData.DER_Info;
        Pay(GetStepReward(oldLevel, levelsAdded, der.SkillsLevelReached[(int)skill].lvl, der.SkillDiamondMul), RewardedVideoID.Skill_Level_Reached_Double);
    }

    /// <summary>
    /// Called on each friend activation; pays once the last friend (slots 1..7) is active.
    /// Activated friends stay active, so later calls find them all active only on that activation.
    /// </summary>
    public void AllFriendsActivate()
    {
        List<Heros> heros = PlayerProgress.Inst.Info.heros;
        for (int i = 1; i < heros.Count; i++)
        {
            if (!heros[i].isActive)
                return;
        }
        Pay(GetReward(heros.Count - 1, GetInfo(DE_Name.AllFriendsActivatedReward).rewardMul), RewardedVideoID.All_Friends_Activated_double);
    }

    public void AllSkillsActivated()
    {
        List<Skill> skills = PlayerProgress.Inst.Info.skills;
        foreach (Skill s in skills)
        {
            if (!s.isActive)
                return;
        }
        Pay(GetReward(skills.Count, GetInfo(DE_Name.AllSkillActivatedReward).rewardMul), RewardedVideoID.All_Skills_Activated_Double);
    }
    #endregion

    #region Private Methods
    private DE_Info GetInfo(DE_Name name)
    {
        // DE_Info is ordered like DE_Name.
        return PlayerProgress.Inst.remoteData.DER_Info.DE_Info[(int)name];
    }

    /// <summary>
    /// A counter raised by one pays each time it reaches a multiple of targetVal.
    /// </summary>
    private void CountReached(DE_Name name, int total, RewardedVideoID videoID)
    {
        DE_Info de = GetInfo(name);
        if (de.targetVal > 0 && total > 0 && total % de.targetVal == 0)
        {
            Pay(GetReward(total, de.rewardMul), videoID);
        }
    }

    private int GetStepReward(int oldLevel, int levelsAdded, int step, float mul)
    {
        int amount = 0;
        if (step <= 0)
            return 0;
        for (int lvl = (oldLevel / step + 1) * step; lvl <= oldLevel + levelsAdded; lvl += step)
        {
            amount += GetReward(lvl, mul);
        }
        return amount;
    }

    /// <summary>
    /// The reward is the milestone reached times its multiplier, at least one diamond; a
    /// multiplier of 0 turns the milestone off.
    /// </summary>
    private int GetReward(double reached, float mul)
    {
        if (mul <= 0)
            return 0;
        return Mathf.Max(1, Mathf.RoundToInt((float)(reached * mul)));
    }

    private void Pay(int amount, RewardedVideoID videoID)
    {
        if (amount <= 0)
            return;
        print("<color=cyan>Diamonds Earned : " + amount + " (" + videoID + ")</color>");
        LSUIManager.inst.AddDiamonds(amount);

        pendingOffers.Enqueue(new KeyValuePair<int, RewardedVideoID>(amount, videoID));
        if (offerRoutine == null)
        {
            StartCoroutine(offerRoutine = ShowOffers());
        }
    }

    /// <summary>
    /// Waits until no other reward dialog or lesson is up, so AdManager.updateResponder is not
    /// taken from a screen that still waits for its own answer. A closing dialog leaves the back
    /// stack at once but turns its canvas off only when its animation ends, so the canvas tells.
    /// </summary>
    IEnumerator ShowOffers()
    {
        while (pendingOffers.Count > 0)
        {
            while (rewardAdsScreen.GetComponent<Canvas>().enabled || TutorialManager.inst.IsTutorialExist)
            {
                yield return new WaitForSeconds(0.5f);
            }

            KeyValuePair<int, RewardedVideoID> offer = pendingOffers.Dequeue();
            offeredAmount = offer.Key;
            isWaitingAnswer = true;
            SoundManager.inst.PlayDiamondsEarningInfoOpenPopUp();
            AdManager.inst.updateResponder = this;
            LSEventManager.OpenRewardScreen("You earned " + offer.Key + " Diamonds. Watch a video to double them?", offer.Value);

            while (isWaitingAnswer)
            {
                yield return null;
            }
        }
        offerRoutine = null;
    }

    public void OnUpdateConfirmed(bool isSuccess)
    {
        if (!isWaitingAnswer)
            return;
        isWaitingAnswer = false;
        if (isSuccess)
        {
            LSUIManager.inst.AddDiamonds(offeredAmount);
        }
    }
    #endregion
}
