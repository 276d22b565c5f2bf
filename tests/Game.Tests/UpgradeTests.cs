/*
 * Checks coin and diamond spending on the upgrade and activation screens by starting a lesson-free
 * game with a set balance, clicking through the Play harness, then reading balances, levels and UI
 * texts. NewGame and Hp are the shared helpers. Whenever a test writes an LSConfig total directly,
 * it calls a GameManager reload before the next click. The tests cover hero upgrades, buy-amount
 * modes, a friend's passive damage, the all-friends diamond reward, and that re-enabled cards
 * cannot be bought twice.
 */
using LS;
using UnityEngine;
using Xunit;

public class UpgradeTests
{
    /// <summary>A new game with no lessons.</summary>
    static void NewGame(double coins)
    {
        Play.FreshNoTutorial();
        LSConfig.TOTAL_COINS = coins;
        // Reload after writing the total so that shown costs and button states read the new
        // balance.
        GameManager.ReloadData();
    }

    /// <summary>
    /// Drops the three-character "HP " prefix before parsing, so "HP 8" gives 8; throws if the text
    /// is shorter than three characters or not a number after the prefix.
    /// </summary>
    static double Hp() { return double.Parse(Play.Text("LSUIManager/villainHpText").Substring(3)); }

    [Fact]
    public void HeroUpgradeSpendsTheShownCostAndRaisesTapDamage()
    {
        NewGame(100);
        // Taken before the tap, to compare against once the tap's own contribution has been taken
        // back.
        int lsDps = GameManager.Inst.dpsHandller.GetLsDPS();
        Play.Do("tap", "click FooterHandler.OnButtonClick Skills");
        Assert.Equal("10", Play.Text("LittleShinghamCell/upgradeCost"));
        Assert.Equal("TAP DAMAGE:1", Play.Text("LittleShinghamCell/DPS"));
        Play.Do("click LittleShinghamCell.Upgrade");
        // The level-1 cost matches the shown text: 100 - 10 = 90. The next shown cost, 15, is the
        // price of level 2.
        Assert.Equal(90, LSConfig.TOTAL_COINS);
        Assert.Equal(2, PlayerProgress.Inst.Info.heros[0].Level);
        Assert.Equal("LEVEL-2", Play.Text("LittleShinghamCell/Level"));
        Assert.Equal("TAP DAMAGE:2", Play.Text("LittleShinghamCell/DPS"));
        Assert.Equal("15", Play.Text("LittleShinghamCell/upgradeCost"));
        // The tap made before the upgrade leaves the running DPS as it came: its own amount is taken back.
        Play.Do("wait 1.5");
        Assert.Equal(lsDps, GameManager.Inst.dpsHandller.GetLsDPS());
        // The button is off while the coins do not pay for the next level.
        LSConfig.TOTAL_COINS = 14;
        GameManager.ReloadData();
        // With 14 coins against a cost of 15, the click must change neither the level nor the
        // balance.
        Play.Do("click LittleShinghamCell.Upgrade");
        Assert.Equal(2, PlayerProgress.Inst.Info.heros[0].Level);
        Assert.Equal(14, LSConfig.TOTAL_COINS);
    }

    [Fact]
    public void BuyAmountMaxBuysEveryLevelTheCoinsPayFor()
    {
        NewGame(0);
        Play.Do("click FooterHandler.OnButtonClick Skills", "click BuyHandller.OnBuyClick true", "click BuyHandller.OnClick MAX", "wait 1");
        Assert.Equal(UpgradeType.MAX, LSConfig.UPGRADE_TYPE);
        // The saved buy type for MAX is 0, while LSConfig holds the enum value itself.
        Assert.Equal(0, PlayerProgress.Inst.Info.UpgradeType);
        Assert.Equal("BUY x MAX", Play.Text("SkillsContent/SkillBuytxt"));
        LSConfig.TOTAL_COINS = 2000;
        GameManager.ReloadData();
        Play.Do("click LittleShinghamCell.Upgrade");
        // Levels 1..26 cost 5 x (1 + level) each, 1885 in all; level 25 pays 25 x 5 diamonds.
        Assert.Equal(27, PlayerProgress.Inst.Info.heros[0].Level);
        Assert.Equal(115, LSConfig.TOTAL_COINS);
        Assert.Equal(125, LSConfig.TOTAL_DIAMONDS);
        Play.Do("click FooterHandler.OnButtonClick Friends", "click BuyHandller.OnBuyClick false", "click BuyHandller.OnClick TEN");
        Assert.Equal(UpgradeType.TEN, LSConfig.SUBHERO_UPGRADE_TYPE);
        // Friends keep their own buy mode, saved as 10 for TEN, separate from the skills' MAX.
        Assert.Equal(10, PlayerProgress.Inst.Info.SubHeroUpgradetype);
        Assert.Equal("BUY x 10", Play.Text("SubHeroContent/SubHeroBuytxt"));
    }

    [Fact]
    public void ActivatedFriendDamagesTheVillainWithoutTaps()
    {
        NewGame(300);
        Play.Do("click FooterHandler.OnButtonClick Friends", "click KavyaCell.OnActivate");
        Assert.True(PlayerProgress.Inst.Info.heros[(int)LSHeros.Kavya].isActive);
        // Activating Kavya costs 100 of the 300 coins; the upgrade below then costs 120, leaving
        // 80.
        Assert.Equal(200, LSConfig.TOTAL_COINS);
        Assert.Equal("1", Play.Text("DpsHandller/txtCurrentHeroDps"));
        double hp = Hp();
        // Seven seconds with no taps, so any fall in HP comes from the friend alone.
        Play.Do("wait 7");
        Assert.True(Hp() < hp);
        Play.Do("click KavyaCell.Upgrade");
        Assert.Equal(2, PlayerProgress.Inst.Info.heros[(int)LSHeros.Kavya].Level);
        Assert.Equal(80, LSConfig.TOTAL_COINS);
    }

    [Fact]
    public void AllSevenFriendsActivePaysEvenWhenKavyaIsLast()
    {
        NewGame(1000000);
        Play.Do("click FooterHandler.OnButtonClick Friends", "click HavldarKarateCell.OnActivate", "click BabliCell.OnActivate", "click ProfessorAvishkarCell.OnActivate",
            "click MayorCell.OnActivate", "click MontuCell.OnActivate", "click LattuCell.OnActivate");
        // No diamonds after six of the seven friends: the reward waits for the full set.
        Assert.Equal(0, LSConfig.TOTAL_DIAMONDS);
        Play.Do("click KavyaCell.OnActivate");
        // Kavya, activated last here, still triggers the 350-diamond reward.
        Assert.Equal(350, LSConfig.TOTAL_DIAMONDS);
    }

    [Fact]
    public void ActiveCardsSwitchedOffAndOnOfferNoSecondPurchase()
    {
        NewGame(1e9);
        LSConfig.TOTAL_DIAMONDS = 1e6;
        GameManager.ReloadDiamondData();
        var lists = new (string screen, string press, string[] cards)[] {
            ("Friends", "OnActivate", new[] { "KavyaCell", "HavldarKarateCell", "BabliCell", "ProfessorAvishkarCell", "MayorCell", "MontuCell", "LattuCell" }),
            ("Skills", "SkillActive", new[] { "PunjaAttackCell", "SuperStrengthCell", "RoarWithJumpCell", "SuperTackleCell", "ScarfStrikeCell" }),
            ("PowerUps", "OnActivate", new[] { "CoinSnowCell", "MagicFingerCell", "SuperFriendsCell", "SuperLootCell", "SuperSinghamCell" }) };
        foreach (var (screen, press, cards) in lists)
        {
            Play.Do("click FooterHandler.OnButtonClick " + screen, "wait 1");
            foreach (string c in cards) Play.Do("click " + c + "." + press);
        }
        // Each card is switched off and on again; its activate button stays hidden as coins and diamonds change.
        foreach (var (_, _, cards) in lists)
            foreach (string c in cards) { GameObject g = GameObject.Find(c); g.SetActive(false); g.SetActive(true); }
        GameManager.ReloadData();
        GameManager.ReloadDiamondData();
        // Snapshot taken after the reloads; clicking the hidden buttons must leave both totals
        // equal to it.
        double coins = LSConfig.TOTAL_COINS, gems = LSConfig.TOTAL_DIAMONDS;
        foreach (var (screen, press, cards) in lists)
        {
            Play.Do("click FooterHandler.OnButtonClick " + screen, "wait 1");
            foreach (string c in cards)
            {
                Play.Do("click " + c + "." + press);
                Assert.Contains("click: the button of " + c + "." + press + " is off", Play.Log.ToString());
            }
        }
        Assert.Equal(coins, LSConfig.TOTAL_COINS);
        Assert.Equal(gems, LSConfig.TOTAL_DIAMONDS);
    }
}
