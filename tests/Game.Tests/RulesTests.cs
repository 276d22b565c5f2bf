/*
 * Checks the formulas behind villain HP and gold and GameManager.Formate's short number text. The
 * tests set the global LSConfig.LEVEL, PRESTIGE_MUL and cRType and leave them at level 1, prestige
 * 1 and Number notation for the tests that follow.
 */
using System;
using LS;
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void VillainHpAndGoldFollowLevelAndPrestige()
    {
        LSConfig.LEVEL = 1;
        LSConfig.PRESTIGE_MUL = 1f;
        var titan = new Teddy(10, 3);
        double hp1 = titan.GetHP();
        Assert.Equal(10 * Math.Pow(1.39f, 0.2f), hp1, 4);
        Assert.Equal((hp1 * 0.12f + 0.27f) * 3, titan.Gold, 4);

        LSConfig.LEVEL = 10;
        Assert.True(titan.GetHP() > hp1);
        LSConfig.PRESTIGE_MUL = 1.5f;
        // The exponent is LEVEL × 0.2 × PRESTIGE_MUL: 10 × 0.2 × 1.5 = 3, so HP is 10 × 1.39³ ≈
        // 26.9.
        Assert.Equal(10 * Math.Pow(1.39f, 10 * 0.2f * 1.5f), titan.GetHP(), 4);

        // A boss multiplies by MULTI_X[LEVEL % 5] and the prestige multiplier once more; its gold follows its own HP.
        LSConfig.LEVEL = 5;
        LSConfig.PRESTIGE_MUL = 1f;
        var boss = new StoneAliens(10, 3);
        double titanHp = new Teddy(10, 3).GetHP();
        Assert.Equal(8 * titanHp * Math.Min(2.5, Math.Pow(1.1f, 5 / 200.0f)), boss.GetHP(), 4);
        Assert.Equal((boss.GetHP() * 0.12f + 0.27f * 5) * 3, boss.Gold, 4);
        LSConfig.LEVEL = 1;
    }

    [Fact]
    public void FormateShortensAcrossRangesAndNotations()
    {
        var go = new GameObject("gm");
        // The object is switched off before AddComponent, so the GameManager's Awake does not run;
        // Formate is called on the bare component.
        go.SetActive(false);
        var gm = go.AddComponent<GameManager>();
        LSConfig.cRType = CRType.Number;
        Assert.Equal("0", gm.Formate(0));
        Assert.Equal("0.33", gm.Formate(1 / 3.0));
        Assert.Equal("999", gm.Formate(999));
        Assert.Equal("1.5K", gm.Formate(1500));
        // 999999.999 rounds up to 1M rather than showing 1000K.
        Assert.Equal("1M", gm.Formate(999999.999));
        Assert.Equal("2.25B", gm.Formate(2.25e9));
        Assert.Equal("1aa", gm.Formate(1e15));
        LSConfig.cRType = CRType.Scientific;
        Assert.Equal("1.5E+3", gm.Formate(1500));
        Assert.Equal("12", gm.Formate(12));
        LSConfig.cRType = CRType.Number;
    }
}
