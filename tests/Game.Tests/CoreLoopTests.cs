using System.Linq;
using LS;
using Xunit;

/// <summary>
/// The core loop from the host: tap damage to a kill, coins collected, the kill counter, the boss
/// fight won to the next level and the boss timer running out.
/// </summary>
public class CoreLoopTests
{
    static string Hp() { return Play.Text("LSUIManager/villainHpText"); }

    static int DamageNumbers() { return Headless.TextDump.ActiveTexts().Count(t => t.path.EndsWith("DamageText(Clone)")); }

    /// <summary>Taps the middle of the screen until the villain's HP shows 0.</summary>
    static void KillWithTaps()
    {
        for (int i = 0; i < 100 && Hp() != "HP 0"; i++) Play.Do("tap");
        Assert.Equal("HP 0", Hp());
    }

    /// <summary>Seven kills already counted: the next kill brings the boss.</summary>
    static void KillToBoss()
    {
        LSConfig.VILLAIN_COUNTER = 7;
        KillWithTaps();
        Play.Do("wait 3");
        Assert.Equal("8/8", Play.Text("LSUIManager/VillainCounterText"));
        Assert.True(LSUIManager.inst.btnLeaveBattle.gameObject.activeSelf);
        Assert.Matches(@"^00:[23]\d$", Play.Text("LSUIManager/txtBossTimer"));
    }

    [Fact]
    public void TapDamageKillsAndTheCoinsArePaid()
    {
        Play.FreshNoTutorial();
        Progress info = PlayerProgress.Inst.Info;
        Assert.Equal("HP 11", Hp());
        Play.Do("tap", "wait 0.3");
        Assert.Equal("HP 10", Hp());
        // The shown DPS pulses up to the friends' DPS plus the recent taps.
        Assert.NotEqual("0", Play.Text("DpsHandller/txtCurrentDps"));
        Assert.Equal(GameManager.Inst.dpsHandller.GetTotalDps().ToString(), Play.Text("DpsHandller/txtCurrentDps"));

        // The 50th kill reaches the DER_Info target (50 kills, ×5): 250 diamonds.
        info.TotalVillainKill = 49;
        KillWithTaps();
        Assert.Equal(50, info.TotalVillainKill);
        Assert.Equal("250", Play.Text("LSUIManager/diamonds"));
        Assert.Equal("0", Play.Text("LSUIManager/Coin"));

        // Tapping the dropped coins collects them before they would collect themselves.
        Play.Do("tap coin", "wait 0.6");
        Assert.Equal("5", Play.Text("LSUIManager/Coin"));
        Assert.Equal(5, info.TotalCollectedCoins);
        Assert.Equal(5, info.TotalCoins);

        Play.Do("wait 2");
        Assert.Equal("1/8", Play.Text("LSUIManager/VillainCounterText"));
        Assert.Equal("HP 11", Hp());

        // The damage numbers of the kill have floated away, and their pool shows the next one.
        Assert.Equal(0, DamageNumbers());
        Play.Do("tap");
        Assert.Equal(1, DamageNumbers());
    }

    [Fact]
    public void BossKilledMovesToTheNextLevel()
    {
        Play.FreshNoTutorial();
        KillToBoss();
        Assert.Equal("HP 21", Hp());

        KillWithTaps();
        Play.Do("wait 3");
        Assert.Equal(2, LSConfig.LEVEL);
        Assert.Equal(2, PlayerProgress.Inst.Info.Level);
        Assert.Equal(1, PlayerProgress.Inst.Info.bgLevelNo);
        BackgroundHandler bh = UnityEngine.Object.FindObjectOfType<BackgroundHandler>();
        Assert.Same(SceneTables.Field<UnityEngine.Sprite[]>(bh, "bgSprite")[1], SceneTables.Field<UnityEngine.SpriteRenderer>(bh, "bg").sprite);
        Assert.Equal("0/8", Play.Text("LSUIManager/VillainCounterText"));
        Assert.Equal("", Play.Text("LSUIManager/txtBossTimer"));
        Assert.False(LSUIManager.inst.btnLeaveBattle.gameObject.activeSelf);
        Assert.Contains("FB Is Not LogedIn", Play.Log.ToString());
    }

    [Fact]
    public void BossTimerOutLeavesTheBattleUntilFightBoss()
    {
        Play.FreshNoTutorial();
        KillToBoss();
        // The boss's own time would be 9 s (21 HP at 2.33 DPS); the timer gives at least 30 s.
        Play.Do("wait 26");
        Assert.Equal("HP 21", Hp());
        Play.Do("wait 5");
        Assert.Equal("HP 11", Hp());
        Assert.True(LSUIManager.inst.btnFightBoss.gameObject.activeSelf);
        Assert.Equal("", Play.Text("LSUIManager/txtBossTimer"));

        // A dummy villain gives no kill credit and does not count.
        var kills = PlayerProgress.Inst.Info.TotalVillainKill;
        KillWithTaps();
        Play.Do("wait 3");
        Assert.Equal(kills, PlayerProgress.Inst.Info.TotalVillainKill);
        Assert.Equal(-1, LSConfig.VILLAIN_COUNTER);

        Play.Do("click LSUIManager.OnFightBossBtnClicked", "wait 3");
        Assert.Equal("HP 21", Hp());
        Assert.False(LSUIManager.inst.btnFightBoss.gameObject.activeSelf);
        Assert.NotEqual("", Play.Text("LSUIManager/txtBossTimer"));

        Play.Do("click LSUIManager.OnLeaveBattleBtnClicked", "wait 3");
        Assert.Equal("HP 11", Hp());
        Assert.True(LSUIManager.inst.btnFightBoss.gameObject.activeSelf);
        Assert.Equal(1, LSConfig.LEVEL);

        // Leaving while the villain's face still slides down for the boss: it slides back up to rest.
        var face = SceneTables.Field<UnityEngine.RectTransform>(UnityEngine.Object.FindObjectOfType<VillainFaceChange>(), "rectTransform");
        var rest = face.anchoredPosition;
        Play.Do("click LSUIManager.OnFightBossBtnClicked");
        for (int i = 0; i < 30 && !LSUIManager.inst.btnLeaveBattle.interactable; i++) Play.Do("wait 0.1");
        Play.Do("wait 0.4", "click LSUIManager.OnLeaveBattleBtnClicked", "wait 3");
        Assert.Equal(rest, face.anchoredPosition);
    }

    [Fact]
    public void BossTimerRunsOutAlsoForASlowTapperWithNoDps()
    {
        Play.FreshNoTutorial();
        LSConfig.VILLAIN_COUNTER = 7;
        // One tap at a time: the shown DPS is back at 0 before each tap, so no DPS is kept.
        for (int i = 0; i < 100 && Hp() != "HP 0"; i++) Play.Do("wait 1.2", "tap");
        Play.Do("wait 3");
        Assert.Equal(0, PlayerProgress.Inst.Info.LSDPS);
        Assert.Equal("HP 21", Hp());
        Play.Do("wait 31");
        Assert.Equal("HP 11", Hp());
        Assert.True(LSUIManager.inst.btnFightBoss.gameObject.activeSelf);
    }

    [Fact]
    public void FriendsDpsShowsAgainAfterARestart()
    {
        Play.FreshNoTutorial();
        LSConfig.TOTAL_COINS = 100;
        GameManager.ReloadData();
        Play.Do("click FooterHandler.OnButtonClick Friends", "click KavyaCell.OnActivate", "quit");
        Play.Restart();
        Assert.Equal("1", Play.Text("DpsHandller/txtCurrentHeroDps"));
    }
}
