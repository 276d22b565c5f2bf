/*
 * Drives the skill screen through Play: buying and upgrading the first skill, spending its rage
 * point on an attack, and the diamond reward for activating all five. Coins sets the balance and
 * calls GameManager.ReloadData so the game reads the new value. VillainHp reads the private
 * currentHp of VillainsCharacter.inst by reflection to see the hit land.
 */
using System.Reflection;
using LS;
using Xunit;

public class SkillTests
{
    static void Coins(double n)
    {
        LSConfig.TOTAL_COINS = n;
        GameManager.ReloadData();
    }

    static double VillainHp()
    {
        return (double)typeof(VillainsCharacter).GetField("currentHp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(VillainsCharacter.inst);
    }

    [Fact]
    public void SkillActivateAndUpgrade()
    {
        Play.FreshNoTutorial();
        Coins(1000);
        Play.Do("click FooterHandler.OnButtonClick Skills", "click PunjaAttackCell.SkillActive");
        Assert.True(PlayerProgress.Inst.Info.skills[0].isActive);
        Assert.Equal(1, PlayerProgress.Inst.Info.skills[0].Level);
        // Activation costs 50 coins, 1000 → 950, and the rage meter shows 1 of 1.
        Assert.Equal(950, LSConfig.TOTAL_COINS);
        Assert.Equal("1/1", Play.Text("SkillActionController/regemeterText"));

        Play.Do("click PunjaAttackCell.Upgrade");
        Assert.Equal(2, PlayerProgress.Inst.Info.skills[0].Level);
        // The upgrade to level 2 costs 80 coins, 950 → 870, and raises the meter's maximum to 2.
        Assert.Equal(870, LSConfig.TOTAL_COINS);
        Assert.Equal("LEVEL-2", Play.Text("PunjaAttackCell/Level"));
        Assert.Equal("2/2", Play.Text("SkillActionController/regemeterText"));
    }

    [Fact]
    public void SkillAttackSpendsRageHitsTheVillainAndIsRefusedWithoutPower()
    {
        Play.FreshNoTutorial();
        Coins(1000);
        Play.Do("click FooterHandler.OnButtonClick Skills", "click PunjaAttackCell.SkillActive");
        double hp = VillainHp();

        Play.Do("click SkillActionController.Attack PunjaAttack");
        Assert.True(TapController.isSkillActive);
        Assert.Equal("0/1", Play.Text("SkillActionController/regemeterText"));
        Play.Do("click SkillActionController.Attack PunjaAttack");
        // With the only point spent, the Attack button is off, so the second click is refused and
        // only logged.
        Assert.Contains("click: the button of SkillActionController.Attack is off", Play.Log.ToString());

        // 1 s intro, a 2 s clip whose AttackOver event ends it.
        Play.Do("wait 4");
        Assert.False(TapController.isSkillActive);
        // The hit must take more than 5 HP off the villain.
        Assert.True(VillainHp() < hp - 5);
        Assert.Equal(1, PlayerProgress.Inst.Info.diamondEarningData.TotalSkillUsed);

        // One point back per skillUpgradeTime (10 s).
        Play.Do("wait 10");
        Assert.Equal("1/1", Play.Text("SkillActionController/regemeterText"));
    }

    [Fact]
    public void AllSkillsActivatedPaysAlsoWhenPunjaIsLast()
    {
        Play.FreshNoTutorial();
        // 100000 coins covers all five activations.
        Coins(100000);
        Play.Do("click FooterHandler.OnButtonClick Skills", "click SuperStrengthCell.SkillActive", "click RoarWithJumpCell.SkillActive", "click SuperTackleCell.SkillActive",
            "click ScarfStrikeCell.SkillActive");
        Assert.Equal(0, LSConfig.TOTAL_DIAMONDS);
        Play.Do("click PunjaAttackCell.SkillActive");
        // 5 skills × the AllSkillActivatedReward multiplier 50.
        Assert.Equal(250, LSConfig.TOTAL_DIAMONDS);
    }
}
