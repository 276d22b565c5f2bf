/*
 * Covers the game's start: a fresh start under a comma-decimal culture, a restart that reads the
 * save, and a start through the acceptance screen where hidden or switched-off buttons and
 * off-screen pickups refuse input.
 */
using System.Globalization;
using LS;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FreshStartReachesThePlayableGameScene()
    {
        // On a device that writes decimals with a comma, the balancing values read as the server writes them.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // The culture is restored in finally even if the start throws, so later tests run with the
        // machine's own culture.
        try { Play.Fresh(); } finally { CultureInfo.CurrentCulture = culture; }
        // Read with German rules, "1.5" would parse as 15, so 1.5 shows the value was parsed
        // culture-independently.
        Assert.Equal(1.5f, PlayerProgress.Inst.remoteData.PowerUpCostMul);
        Assert.Equal("0", Play.Text("LSUIManager/Coin"));
        Assert.Equal("0", Play.Text("LSUIManager/diamonds"));
        Assert.Equal("0/8", Play.Text("LSUIManager/VillainCounterText"));
        Assert.StartsWith("HP ", Play.Text("LSUIManager/villainHpText"));
        Assert.Contains("RG Data Feched Success.", Play.Log.ToString());
    }

    [Fact]
    public void SecondStartSkipsAcceptanceAndLoadsTheSave()
    {
        Play.Fresh();
        LSConfig.TOTAL_COINS = 1234;
        GameManager.ReloadData();
        Play.Do("quit");
        Play.Restart();
        // 1234 / 1000 = 1.234, shown with two decimals and a K.
        Assert.Equal("1.23K", Play.Text("LSUIManager/Coin"));
    }

    /// <summary>A click reaches only a shown, switched-on button; a tap only a pickup on the screen.</summary>
    [Fact]
    public void HiddenOrSwitchedOffButtonsAndOffScreenPickupsRefuseTheTouch()
    {
        // The game starts on an empty data folder, and the acceptance screen is passed by hand.
        Play.NewDataFolder();
        Play.Start();
        Play.Do("wait 5", "click AboutUsScreen.OnClickedIAccept");
        // IAccept does nothing while the toggle is off, so IS_I_ACCEPT stays 0.
        Assert.Equal(0, PlayerPrefs.GetInt("IS_I_ACCEPT"));
        Play.Do("click AboutUsScreen.OnToggleValueChanged", "click AboutUsScreen.OnClickedIAccept", "wait 10", "click TutorialManager.EndTutorial_OnClick");
        LSConfig.TOTAL_COINS = 500;
        GameManager.ReloadData();
        // The offset keeps earlier log lines out of the checks below.
        int at = Play.Log.ToString().Length;
        Play.Do("click FooterHandler.OnButtonClick Artifacts");
        string[] clicks = { "AboutUsScreen.OnClickedIAccept", "TutorialManager.EndTutorial_OnClick", "LSUIManager.OnFightBossBtnClicked",
            "LSUIManager.OnLeaveBattleBtnClicked", "LSUIManager.OpenDailyReward", "SpinRewardAnimation.OnclickTapToCountinue",
            "GiftRewardAnimation.OnclickTapToCountinue", "AE1Cell.OnActivate" };
        foreach (string c in clicks) Play.Do("click " + c);
        Play.Do("tap CoinBox", "wait 1");
        string after = Play.Log.ToString().Substring(at);
        foreach (string c in clicks) Assert.Contains("click: the button of " + c + " is off", after);
        Assert.Contains("tap: no active object tagged CoinBox on the screen", after);
        // The refused clicks and the refused tap leave the 500 coins and the villain counter
        // unchanged.
        Assert.Equal(500, LSConfig.TOTAL_COINS);
        Assert.Equal("0/8", Play.Text("LSUIManager/VillainCounterText"));
    }
}
