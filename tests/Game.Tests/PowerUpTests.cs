using System.Reflection;
using LS;
using UnityEngine;
using Xunit;

public class PowerUpTests
{
    static void Gems(double n)
    {
        LSConfig.TOTAL_DIAMONDS = n;
        GameManager.ReloadDiamondData();
    }

    static double VillainHp()
    {
        return (double)typeof(VillainsCharacter).GetField("currentHp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(VillainsCharacter.inst);
    }

    static void ActivateAll()
    {
        Play.Do("click FooterHandler.OnButtonClick PowerUps", "click CoinSnowCell.OnActivate", "click MagicFingerCell.OnActivate", "click SuperFriendsCell.OnActivate",
            "click SuperLootCell.OnActivate", "click SuperSinghamCell.OnActivate", "wait 1.5");
    }

    [Fact]
    public void PowerUpActivateAndUpgrade()
    {
        Play.FreshNoTutorial();
        Gems(1000);
        Assert.Equal("24", Play.Text("PowerProgressInfo_CoinShower/txtCost"));
        Play.Do("click FooterHandler.OnButtonClick PowerUps", "click CoinSnowCell.OnActivate");
        Assert.True(PlayerProgress.Inst.Info.powerups[0].isActive);
        Assert.Equal(990, LSConfig.TOTAL_DIAMONDS);

        Play.Do("click CoinSnowCell.LevelUpgrade");
        Assert.Equal(2, PlayerProgress.Inst.Info.powerups[0].level);
        Assert.Equal(937, LSConfig.TOTAL_DIAMONDS);
        Assert.Equal("LEVEL : 2", Play.Text("CoinSnowCell/level"));
        Assert.Equal("34", Play.Text("PowerProgressInfo_CoinShower/txtCost"));
    }

    [Fact]
    public void EachPowerHasItsEffectAndTheFirstUseIsFree()
    {
        Play.FreshNoTutorial();
        Gems(1000);
        ActivateAll();
        Assert.Equal(900, LSConfig.TOTAL_DIAMONDS);

        // Coin Shower: a tapped shower coin pays the level's coins per coin (4).
        double coins = LSConfig.TOTAL_COINS;
        Play.Do("click PowerProgressInfo#1.Play", "wait 1", "tap CoinSnow", "wait 1");
        Assert.Equal(coins + 4, LSConfig.TOTAL_COINS);

        // Magic Finger: tap damage ×2 for its session.
        Play.Do("click PowerProgressInfo#2.Play");
        double hp = VillainHp();
        Play.Do("tap");
        Assert.Equal(hp - 2, VillainHp(), 3);
        Play.Do("wait 30");
        Assert.Equal(1f, LittleShingham.tapDamageMul);

        // Super Loot: the icon shows; its tap pays the loot (13 coins at level 1).
        coins = LSConfig.TOTAL_COINS;
        Play.Do("click PowerProgressInfo#4.Play");
        Assert.True(GameObject.Find("SuperLootIcon").activeSelf);
        Play.Do("click SuperLootIconAnimation.OnPointerDown", "wait 3");
        Assert.Equal(coins + 13, LSConfig.TOTAL_COINS);

        // Super Singham: auto-taps with no touch, one tap each half second (the loop from the start is not doubled).
        hp = VillainHp();
        Play.Do("click PowerProgressInfo#5.Play", "wait 2");
        Assert.Equal(hp - 3, VillainHp(), 3);

        // Super Friends: an active friend shows the power-up effect for the session.
        LSConfig.TOTAL_COINS = 100000;
        GameManager.ReloadData();
        Play.Do("click FooterHandler.OnButtonClick Friends", "click KavyaCell.OnActivate", "wait 3", "click PowerProgressInfo#3.Play");
        GameObject effect = SceneTables.Field<GameObject>(Object.FindObjectOfType<Kavya_Wapon>(), "powerUpEffect");
        Assert.True(effect.activeSelf);
        Play.Do("wait " + (GameManager.Inst.powerupTime[2] + 1));
        Assert.False(effect.activeSelf);

        // All five first uses were free; Coin Shower's next use costs its quick price.
        Assert.Equal(900, LSConfig.TOTAL_DIAMONDS);
        Play.Do("click PowerProgressInfo#1.Play");
        Assert.Equal(876, LSConfig.TOTAL_DIAMONDS);
    }

    /// <summary>A power-up's loop plays at the sound volume set, and goes on when the power is played again right after it ends.</summary>
    [Fact]
    public void PowerUpLoopKeepsTheSoundVolumeAndAQuickReplay()
    {
        Play.FreshNoTutorial();
        Gems(1000);
        // HIGH, OFF, then LOW (a third of full volume).
        Play.Do("click LSUIManager.OpenSettings", "click SettingScreen.OnClickedSoundOnOff true", "click SettingScreen.OnClickedSoundOnOff true", "back", "wait 1");
        AudioSource loop = SceneTables.Field<AudioSource>(SoundManager.inst, "superSinghamUpsAudioSource");
        Play.Do("click FooterHandler.OnButtonClick PowerUps", "click SuperSinghamCell.OnActivate", "wait 1.5", "click PowerProgressInfo#5.Play", "wait 2");
        Assert.Equal(1 / 3f, loop.volume, 3);
        // Its 10 s end at level 1, and half a second later the next play.
        Play.Do("wait 8.5", "click PowerProgressInfo#5.Play", "wait 2");
        Assert.True(loop.isPlaying);
        Assert.Equal(1 / 3f, loop.volume, 3);
    }

    [Fact]
    public void FreeUseStaysAfterRestart()
    {
        Play.FreshNoTutorial();
        Gems(1000);
        Play.Do("click FooterHandler.OnButtonClick PowerUps", "click CoinSnowCell.OnActivate", "quit");
        Play.Restart();
        Assert.Equal("Free", Play.Text("PowerProgressInfo_CoinShower/txtCost"));
        Play.Do("click PowerProgressInfo#1.Play");
        Assert.Contains("Coin Shower action start", Play.Log.ToString());
        Assert.Equal(990, LSConfig.TOTAL_DIAMONDS);
    }

    [Fact]
    public void SpinAndGiftWinsOfAPowerChargeItsNewLevelsPrice()
    {
        Play.FreshNoTutorial();
        foreach (SpinWheelData d in PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData) d.Probablity = 0;
        PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[(int)SpinPackName.SPIN_SUPER_SINGHAM].Probablity = 100;
        LSConfig.TOTAL_DIAMONDS = 1000;
        // The spin's prize doubled by the ad activates Super Singham at level 2; its next level costs 60 + 4.73 x (5 + 6).
        Play.Do("click LSUIManager.OnClickFreeRewardScreenOpen", "click FreeRewardsScreen.OnClickSpinWheelScreenOpen", "wait 1", "click SpinWheelScreen.OnClickSpin",
            "wait 4", "click SpinRewardAnimation.OnWatchAdClick", "wait 3", "back", "wait 1", "click FooterHandler.OnButtonClick PowerUps", "click SuperSinghamCell.LevelUpgrade");
        Assert.Equal(3, PlayerProgress.Inst.Info.powerups[4].level);
        Assert.Equal(1000 - 112, LSConfig.TOTAL_DIAMONDS);
        // The gift bag's win levels the active power to 4: 60 + 4.73 x (9 + 10).
        PlayerPrefs.SetInt("IsCoinCollect", 1);
        Play.Do("back", "wait 22", "tap GiftBag", "wait 2", "click GiftRewardAnimation.OnclickTapToCountinue", "wait 1", "click FooterHandler.OnButtonClick PowerUps",
            "click SuperSinghamCell.LevelUpgrade");
        Assert.Equal(5, PlayerProgress.Inst.Info.powerups[4].level);
        Assert.Equal(1000 - 112 - 150, LSConfig.TOTAL_DIAMONDS);
    }
}
