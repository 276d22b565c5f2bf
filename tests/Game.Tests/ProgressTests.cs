/*
 * Tests saving, idle income, notifications and prestige through the Play helper, mostly from a
 * game past the tutorial with the first friend active, so that there is DPS to earn from. Quit,
 * and a resume after a pause, write the progress into the data folder that Restart then loads.
 * AwayFor fakes time away by writing a past quit time into a PlayerPrefs key, which the next
 * resume turns into seconds away. Log offsets taken before a step keep the checks to what that
 * step printed.
 */
using System;
using System.IO;
using LS;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    /// <summary>
    /// Read anew each time, because each start swaps in a new log writer.
    /// </summary>
    static string Log { get { return Play.Log.ToString(); } }

    /// <summary>A game past the tutorial with Kavya, the first friend, active.</summary>
    static void WithAFriend()
    {
        Play.FreshNoTutorial();
        // Activating the friend costs 100 of these 1000 coins, which is why 900 is expected after
        // the restart.
        LSConfig.TOTAL_COINS = 1000;
        GameManager.ReloadData();
        Play.Do("click FooterHandler.OnButtonClick Friends", "click KavyaCell.OnActivate");
        Assert.True(KavyaCell.isActive);
    }

    static void AwayFor(TimeSpan t)
    {
        // The past time is stored as DateTime.ToBinary text under the test key.
        PlayerPrefs.SetString("IDLE_INCOME_QUIT_TIME_TEST", DateTime.Now.Subtract(t).ToBinary().ToString());
    }

    [Fact]
    public void QuitSavesIntoTheDataFolderAndTheNextStartLoadsIt()
    {
        WithAFriend();
        LSConfig.TOTAL_DIAMONDS = 42;
        GameManager.ReloadDiamondData();
        Play.Do("click LSUIManager.OpenSettings", "click SettingScreen.OnClickedNotificationOnOff", "quit");
        // The save lands in the folder named by GAME_DATA_DIR, which NewDataFolder set for this
        // test.
        Assert.True(File.Exists(Path.Combine(Environment.GetEnvironmentVariable("GAME_DATA_DIR"), "BinaryData.txt")));

        Play.Restart();
        Assert.Equal(900, PlayerProgress.Inst.Info.TotalCoins);
        Assert.Equal("900", Play.Text("LSUIManager/Coin"));
        Assert.Equal("42", Play.Text("LSUIManager/diamonds"));
        Assert.True(PlayerProgress.Inst.Info.heros[(int)LSHeros.Kavya].isActive);
        Assert.False(PlayerProgress.Inst.Info.NotificationOnOff);

        // The first pause event after a start is skipped; the resume after it saves.
        LSConfig.TOTAL_COINS = 777;
        GameManager.ReloadData();
        // Only the log written after this mark counts, so the earlier saves do not match.
        int mark = Log.Length;
        Play.Do("pause");
        Assert.DoesNotContain("DataSave", Log.Substring(mark));
        Play.Do("resume");
        Assert.Contains("DataSave", Log.Substring(mark));
        Play.Restart();
        Assert.Equal(777, PlayerProgress.Inst.Info.TotalCoins);
    }

    [Fact]
    public void ResumeAfterTenMinutesPaysTheFriendsIdleIncome()
    {
        WithAFriend();
        // The first resume after the scene loads only arms the payout.
        Play.Do("pause", "resume", "pause");
        // Written after the last pause, so the resume that follows sees ten minutes away.
        AwayFor(TimeSpan.FromMinutes(10));
        double coins = LSConfig.TOTAL_COINS;
        int level = PlayerProgress.Inst.Info.Level;
        Play.Do("resume");

        // Rounded as the banner shows it; the level must rise too, so the time away also counts
        // kills.
        double gold = Math.Round(IdleIncome.inst.gold);
        Assert.True(gold > 0);
        Assert.True(PlayerProgress.Inst.Info.Level > level);
        Assert.Equal(GameManager.Inst.Formate(gold), Play.Text("IdleIncomePanel/txtIdleIncome"));
        Play.Do("wait 10");
        // Kavya keeps fighting meanwhile, so the coins may grow a little more.
        Assert.InRange(LSConfig.TOTAL_COINS, coins + gold, coins + gold + 50);
        // After the wait the idle-income banner is hidden again.
        Assert.False(LSUIManager.inst.txtIdleIncome.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void TimeAwayIsCappedAndUnderTwoMinutesPaysNothing()
    {
        WithAFriend();
        AwayFor(TimeSpan.FromDays(1));
        // A day away is capped at PushNotificationTime minutes, returned in seconds and compared
        // to whole seconds.
        Assert.Equal(PlayerProgress.Inst.remoteData.PushNotificationTime * 60, IdleIncome.inst.GetLastOpenTime(), 0);

        Play.Do("pause", "resume", "pause");
        // 100 seconds is under the two-minute floor, so no gold is paid and no banner shows.
        AwayFor(TimeSpan.FromSeconds(100));
        Play.Do("resume");
        Assert.Equal(0, IdleIncome.inst.gold);
        Assert.False(LSUIManager.inst.txtIdleIncome.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void PauseSchedulesTheIdleIncomeNotificationOnlyWhenNotificationsAreOn()
    {
        WithAFriend();
        Play.Do("pause");
        // Pausing schedules reminder id 1, PushNotificationTime minutes ahead, given in seconds;
        // the resume clears it.
        Assert.Contains("[notification] scheduled id=1 in " + PlayerProgress.Inst.remoteData.PushNotificationTime * 60 + "s: Idle Income - Your Idle income is", Log);
        int before = Log.Length;
        Play.Do("resume");
        Assert.Contains("[notification] cleared", Log.Substring(before));

        // Late in the game the idle gold passes the int range; the reminder and the banner show it whole.
        KavyaCell.currentDPS = 1e7;
        // A DPS of 1e7 at level 300 pushes the reminder's gold past int.MaxValue, and the message
        // must still print it whole through Formate.
        LSConfig.LEVEL = 300;
        Play.Do("pause");
        double gold = Math.Round(IdleIncome.inst.GetTotalGoldForLocalNotification(PlayerProgress.Inst.remoteData.PushNotificationTime * 60));
        Assert.True(gold > int.MaxValue);
        Assert.Contains("Your Idle income is " + GameManager.Inst.Formate(gold) + ".", Log);
        AwayFor(TimeSpan.FromHours(2));
        Play.Do("resume");
        Assert.Equal(GameManager.Inst.Formate(Math.Round(IdleIncome.inst.gold)), Play.Text("IdleIncomePanel/txtIdleIncome"));

        // With notifications switched off, neither pause nor quit schedules a reminder.
        Play.Do("click LSUIManager.OpenSettings", "click SettingScreen.OnClickedNotificationOnOff");
        before = Log.Length;
        Play.Do("pause", "quit");
        Assert.DoesNotContain("[notification] scheduled", Log.Substring(before));
    }

    [Fact]
    public void PrestigeSendsTheLevelBackAndRaisesTheMultiplier()
    {
        Play.FreshNoTutorial();
        LSConfig.LEVEL = 7;
        PlayerProgress.Inst.Info.Level = 7;
        // One prestige from level 7 sends the level back to 1 and sets the multiplier to 1.5, both
        // in the save and in LSConfig.
        Play.Do("click FooterHandler.OnButtonClick Skills", "click PrestigeCell.OnPrestigeBtnClicked", "wait 3");

        Assert.Equal(1, LSConfig.LEVEL);
        Assert.Equal(1, PlayerProgress.Inst.Info.NumberOfPrestige);
        Assert.Equal(1.5f, PlayerProgress.Inst.Info.PrestigeMul);
        Assert.Equal(1.5f, LSConfig.PRESTIGE_MUL);
        Assert.EndsWith(": 1", Play.Text("PrestigeCell/txtNumberOfPrestige"));

        // The card stays covered after a prestige: a second one in the same run is refused.
        LSConfig.LEVEL = 7;
        Play.Do("click PrestigeCell.OnPrestigeBtnClicked");
        Assert.Equal(7, LSConfig.LEVEL);
        Assert.Equal(1, PlayerProgress.Inst.Info.NumberOfPrestige);
    }
}
