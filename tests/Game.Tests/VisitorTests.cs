/*
 * Drives the game through scripted Play steps and checks visitor and milestone payouts through
 * LSConfig totals, PlayerProgress data and on-screen text. Each test starts with
 * Play.FreshNoTutorial and sets saved or remote values before its steps, so the event comes at a
 * known time. KillWithTaps finishes the current villain.
 */
using LS;
using UnityEngine;
using Xunit;

/// <summary>
/// The visitors and milestones from the host: the fairy monkey's loot bag, Doom's double income,
/// and a diamond-earning milestone paid with its double offer.
/// </summary>
public class VisitorTests
{
    static void KillWithTaps()
    {
        // Taps until the HP text reads "HP 0", capped at 100 taps so a villain that never dies
        // cannot hang the test; the wait lets the kill's payout land.
        for (int i = 0; i < 100 && Play.Text("LSUIManager/villainHpText") != "HP 0"; i++) Play.Do("tap");
        Play.Do("wait 3");
    }

    [Fact]
    public void FairyLootBagPaysCoinsAndCountsTheLoot()
    {
        // A player past the Fairy_Tap lesson: the monkey comes entryDelayTime (1) minute after the start.
        Play.FreshNoTutorial();
        // The flag is saved, then the game is quit and restarted, so the new session begins with
        // the lesson already done.
        PlayerPrefs.SetInt("IsFairyTap", 1);
        Play.Do("quit");
        Play.Restart();
        Play.Do("wait 57", "tap CoinBox", "wait 3");
        // Gold 5 × FairyCoinMultiplier 5.
        Assert.Equal(25, LSConfig.TOTAL_COINS);
        Assert.Equal(1, PlayerProgress.Inst.Info.diamondEarningData.TotalMonkeyLoot);
        Assert.Contains("BOx Hit", Play.Log.ToString());
    }

    [Fact]
    public void DoomDoublesTheGoldUntilTheBoostEnds()
    {
        Play.FreshNoTutorial();
        // With DoomActivatedTime at 1, Doom is there to tap once the 178 s wait ends.
        PlayerProgress.Inst.remoteData.DoomActivatedTime = 1;
        Play.Do("wait 178", "tap Doom", "wait 1");
        Assert.StartsWith("Double your income for", Play.Text("RewardAdsScreen/txtmsg"));
        Play.Do("click RewardAdsScreen.OnYesNoClicked true", "wait 2");
        Assert.Equal(2, VillainsCharacter.Doom);
        Assert.Matches(@"^00:00:5\d$", Play.Text("Doom/txtTimer"));
        // Under the double the kill pays 9 coins; after the 60 s wait Doom is back to 1 and the
        // next kill adds only 5, reaching 14.
        KillWithTaps();
        Assert.Equal(9, LSConfig.TOTAL_COINS);
        Play.Do("wait 60");
        Assert.Equal(1, VillainsCharacter.Doom);
        KillWithTaps();
        Assert.Equal(14, LSConfig.TOTAL_COINS);
    }

    [Fact]
    public void VillainKillMilestonePaysDiamondsAndSetsTheNextTarget()
    {
        Play.FreshNoTutorial();
        DiamondEarningData data = PlayerProgress.Inst.Info.diamondEarningData;
        Assert.Equal(50, data.VillainKillReached);
        // At 49 the next kill is the 50th, which meets VillainKillReached.
        PlayerProgress.Inst.Info.TotalVillainKill = 49;
        KillWithTaps();
        // The 50th kill × rewardMul 5.
        Assert.Equal(250, LSConfig.TOTAL_DIAMONDS);
        Assert.Equal(100, data.VillainKillReached);
        Assert.StartsWith("You earned 250 Diamonds", Play.Text("RewardAdsScreen/txtmsg"));
        Play.Do("click RewardAdsScreen.OnYesNoClicked true", "wait 1");
        Assert.Equal(500, LSConfig.TOTAL_DIAMONDS);
        Assert.Equal("500", Play.Text("LSUIManager/diamonds"));
    }

    /// <summary>Level steps and "all activated" pay value × multiplier once, through the shop cells.</summary>
    [Fact]
    public void LevelAndActivationMilestonesPayOnce()
    {
        Play.FreshNoTutorial();
        // Reloading after setting 1e12 coins lets every activation and upgrade below be afforded.
        LSConfig.TOTAL_COINS = 1e12;
        GameManager.ReloadData();
        double before = LSConfig.TOTAL_DIAMONDS;
        Play.Do("click FooterHandler.OnButtonClick Friends");
        foreach (string friend in new[] { "KavyaCell", "HavldarKarateCell", "BabliCell", "ProfessorAvishkarCell", "MayorCell", "MontuCell" })
            Play.Do("click " + friend + ".OnActivate", "wait 1");
        Assert.Equal(before, LSConfig.TOTAL_DIAMONDS);
        Play.Do("click LattuCell.OnActivate", "wait 1");
        // Seven friends × AllFriendsActivatedReward 50.
        Assert.Equal(before + 350, LSConfig.TOTAL_DIAMONDS);
        // Nine upgrades bring Kavya to level 10, which pays 10 × 2 = 20 diamonds: 350 + 20 = 370.
        for (int i = 0; i < 9; i++) Play.Do("click KavyaCell.Upgrade", "wait 0.1");
        // Kavya's level 10 × HeroDiamondMul 2.
        Assert.Equal(10, PlayerProgress.Inst.Info.heros[1].Level);
        Assert.Equal(before + 370, LSConfig.TOTAL_DIAMONDS);
    }
}
