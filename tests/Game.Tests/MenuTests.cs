/*
 * Drives the game's menus as a player would and checks what each menu shows and saves. Each test
 * starts from a fresh save past the tutorial, then sends clicks, taps, waits and back keys as text
 * commands. It reads the results from the shown texts, the saved progress, and private component
 * fields got through SceneTables. Shown and DamageNumbers scan the dump of active texts by path
 * suffix, so they see only what is on screen right now. The back-key test ends at the exit dialog,
 * whose Yes button must save, so that a restart reads back a name changed only in memory.
 */
using System;
using System.IO;
using System.Linq;
using LS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// True when any active text's path ends with the suffix; a closed screen's texts leave the
    /// dump, which is how the tests check that a screen has closed.
    /// </summary>
    static bool Shown(string pathEnd) { return Headless.TextDump.ActiveTexts().Any(t => t.path.EndsWith(pathEnd)); }

    /// <summary>
    /// Counts the damage-number clones active right now; the tests compare it before and after
    /// taps, because earlier numbers may still be floating.
    /// </summary>
    static int DamageNumbers() { return Headless.TextDump.ActiveTexts().Count(t => t.path.EndsWith("DamageText(Clone)")); }

    [Fact]
    public void SettingsCycleVolumesFlipNotificationAndSwitchTheNumberForm()
    {
        Play.FreshNoTutorial();
        Play.Do("click LSUIManager.OpenSettings", "wait 1");
        Assert.Equal("HIGH", Play.Text("SettingScreen/txtSoundValue"));
        // One click each: sound goes from HIGH to OFF while music reads MEDIUM, and the saved
        // levels follow as 0 and 2.
        Play.Do("click SettingScreen.OnClickedSoundOnOff true", "click SettingScreen.OnClickedMusicOnOff true");
        Assert.Equal("OFF", Play.Text("SettingScreen/txtSoundValue"));
        Assert.Equal("MEDIUM", Play.Text("SettingScreen/txtMusicValue"));
        Assert.Equal(0, PlayerProgress.Inst.Info.SoundVolume);
        Assert.Equal(2, PlayerProgress.Inst.Info.MusicVolume);
        // The saved level turns into an AudioSource volume of level/3: sound level 0 gives 0, and
        // music level 2 gives 2/3 on the bg object's source, compared to three decimals.
        Assert.Equal(0f, SceneTables.Field<AudioSource>(SoundManager.inst, "soundAudioSource").volume);
        Assert.Equal(2f / 3f, GameObject.Find("bg").GetComponent<AudioSource>().volume, 3);

        Play.Do("click SettingScreen.OnClickedNotificationOnOff");
        Assert.False(PlayerProgress.Inst.Info.NotificationOnOff);
        Assert.Equal("OFF", Play.Text("SettingScreen/txtNotificationValue"));

        // Setting the static total and reloading pushes it to the coin label, which writes 1234 as
        // 1.23K in the default form.
        LSConfig.TOTAL_COINS = 1234;
        GameManager.ReloadData();
        Assert.Equal("1.23K", Play.Text("LSUIManager/Coin"));
        // The toggle sets LSConfig.cRType and the saved flag together, and the same label is
        // rewritten as 1.23E+3 at once, with no further reload.
        Play.Do("click SettingScreen.OnClickedScientificNotationOnOff");
        Assert.Equal(CRType.Scientific, LSConfig.cRType);
        Assert.True(PlayerProgress.Inst.Info.ScientificNotation);
        Assert.Equal("1.23E+3", Play.Text("LSUIManager/Coin"));

        // Rate-us only writes an [OpenURL] line to the captured log, so the test checks the log;
        // the two other screens open on top of settings and are read after the wait.
        Play.Do("click SettingScreen.OnRateUs", "click SettingScreen.OpenUpdateHistory", "click SettingScreen.OpenInfoScreen", "wait 1");
        Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=", Play.Log.ToString());
        Assert.Equal("UPDATE HISTORY", Play.Text("UpdateHistoryScreen/txtUpdateHistoryTitle"));
        Assert.Equal("INFO", Play.Text("InfoScreen/txtInfoTitle"));
    }

    [Fact]
    public void PowerOptionsOpenAndTheDamageTextToggleStopsDamageNumbers()
    {
        Play.FreshNoTutorial();
        Play.Do("click LSUIManager.OpenSettings", "click SettingScreen.OpenPowerOptionSelection", "wait 1");
        Assert.Equal("DAMAGE TEXT", Play.Text("PowerOptionScreen/txtDamageTextTitle"));
        // The host finds each toggle by the button name given after the method; both damage text
        // and artifacts end up off in the saved progress.
        Play.Do("click ToggleController.OnToggleClicked DamageTextOnOffBtn", "wait 1",
            "click ToggleController.OnToggleClicked ArtifactOnOffBtn", "wait 1");
        Assert.False(PlayerProgress.Inst.Info.DamageTextAnimation);
        Assert.False(PlayerProgress.Inst.Info.Artifacts);
        // Measured against the count just before the taps rather than zero, since numbers from
        // earlier may still be active.
        int before = DamageNumbers();
        Play.Do("tap", "tap");
        Assert.Equal(before, DamageNumbers());
        // Back closes only the top screen, power options, and leaves settings on screen.
        Play.Do("back", "wait 1");
        Assert.False(Shown("PowerOptionScreen/txtDamageTextTitle"));
        Assert.True(Shown("SettingScreen/txtSettingsTitle"));
    }

    [Fact]
    public void ProfileShowsTheProgressAndSavesAnEditedName()
    {
        Play.FreshNoTutorial();
        Play.Do("click LSUIManager.OpenProfile", "wait 2");
        // On a fresh save the stage and collected coins both read 0, and the last-seen line ends
        // with "ago.".
        Assert.Equal(PlayerProgress.Inst.Info.SinghamName, Play.Text("ProfileScreen/txtLittleSinghamTitle"));
        Assert.EndsWith("ago.", Play.Text("ProfileScreen/txtMinuteAgoTitle"));
        Assert.Equal("0", Play.Text("ProfileScreen/txtStageValue"));
        Assert.Equal("0", Play.Text("ProfileScreen/txtCoinCollectedValue"));
        // OnClickEdit switches between edit and save: this click turns the button to SAVE, and the
        // next one saves the field's text into the progress and the title.
        Play.Do("click ProfileScreen.OnClickEdit");
        Assert.Equal("SAVE", Play.Text("ProfileScreen/txtEditTitle"));
        // The field is private to ProfileScreen, so reflection sets its text in place of typing.
        SceneTables.Field<InputField>(UnityEngine.Object.FindObjectOfType<ProfileScreen>(), "inputName").text = "Raju";
        Play.Do("click ProfileScreen.OnClickEdit");
        Assert.Equal("Raju", PlayerProgress.Inst.Info.SinghamName);
        Assert.Equal("Raju", Play.Text("ProfileScreen/txtLittleSinghamTitle"));
        // An empty name falls back to the default name, which is saved too.
        SceneTables.Field<InputField>(UnityEngine.Object.FindObjectOfType<ProfileScreen>(), "inputName").text = "";
        // The first click reopens editing and the second saves, so the empty field is what gets
        // saved.
        Play.Do("click ProfileScreen.OnClickEdit", "click ProfileScreen.OnClickEdit");
        Assert.Equal("HERO", PlayerProgress.Inst.Info.SinghamName);
    }

    [Fact]
    public void InfoScreensOpenAndTheirLinksOpen()
    {
        Play.FreshNoTutorial();
        // Each info entry opens its screen over the last one; after the wait the two link handlers
        // are clicked on the EULA and privacy screens still open.
        Play.Do("click LSUIManager.OpenSettings", "click SettingScreen.OpenInfoScreen",
            "click InfoScreen.OnClickAboutUs", "click InfoScreen.OnClickEula", "click InfoScreen.OnClickDisclaimer",
            "click InfoScreen.OnClickTC", "click InfoScreen.OnClickPrivacyPolicy", "click InfoScreen.OnClickHowToPlay", "wait 1",
            "click EulaScreen.OnTCURLClicked", "click PrivacyPolicyScreen.OnPrivacyPolicyURLClicked");
        Assert.Equal("ABOUT US", Play.Text("AboutUsDetailsPopUp/txtAboutUsTitle"));
        Assert.Equal("EULA", Play.Text("EulaScreen/txtEulaTitle"));
        Assert.Equal("DISCLAIMER", Play.Text("DisclaimerScreen/txtDisclaimerTitle"));
        Assert.Equal("Terms & Conditions", Play.Text("TcScreen/txtTCTitle"));
        Assert.Equal("Privacy Policy", Play.Text("PrivacyPolicyScreen/txtPrivacyPolicyTitle"));
        Assert.Equal("How To Play", Play.Text("HowToPlayScreen/txtHowToPlayTitle"));
        string log = Play.Log.ToString();
        Assert.Contains("[OpenURL] http://www.gameportal.example/terms-conditions", log);
        Assert.Contains("[OpenURL] https://www.gameportal.example/privacy-policy", log);
        // No click in the long chain may have left a "couldn't be called" line in the log.
        Assert.DoesNotContain("couldn't be called", log);
    }

    [Fact]
    public void FooterOpensClosesAndSwitchesThePanels()
    {
        Play.FreshNoTutorial();
        LSConfig.TOTAL_COINS = 100;
        GameManager.ReloadData();
        CanvasManager cm = CanvasManager.inst;
        // A card is shown and takes a click only while its list is open.
        Play.Do("click KavyaCell.OnActivate");
        // Before any list is open, the host refuses the friend card's click and logs why; no card
        // is activated and no card name is shown.
        Assert.Contains("click: the button of KavyaCell.OnActivate is off", Play.Log.ToString());
        Assert.False(KavyaCell.isActive || Shown("KavyaCell/Name") || Shown("LittleShinghamCell/Name"));
        Play.Do("click FooterHandler.OnButtonClick Skills", "wait 1");
        Assert.True(cm.mainScrollCanvas.enabled && cm.skillCanvas.enabled);
        // The up/down button grows the scroll viewport to a height of 1600.
        Play.Do("click LSUIController.OnUpDownBtn");
        Assert.Equal(1600f, SceneTables.Field<RectTransform>(UnityEngine.Object.FindObjectOfType<LSUIController>(), "scrollViewPort").sizeDelta.y);
        // The z position of the power-up content shows whether that list is in front.
        Transform powerUps = SceneTables.Field<RectTransform>(UnityEngine.Object.FindObjectOfType<LSUIController>(), "PowerUpContent");
        // Visits four lists and comes back to PowerUps; at each step only the chosen panel's own
        // marker text is shown: friend card, shop price or artifact card.
        foreach (string p in new[] { "PowerUps", "Artifacts", "Friends", "Shop", "PowerUps" })
        {
            Play.Do("click FooterHandler.OnButtonClick " + p, "wait 1");
            // Only the shown list sits in front (z 10); the others go back to z 20.
            Assert.Equal(p == "PowerUps" ? 10f : 20f, powerUps.position.z);
            Assert.Equal(p == "Friends", Shown("KavyaCell/Name"));
            Assert.Equal(p == "Shop", Shown("ShopScreen/txtDiamondPack1_Price"));
            Assert.Equal(p == "Artifacts", Shown("AE1Cell/Name"));
        }
        // PowerUps is the list left open after the loop, so only its canvas is enabled.
        Assert.True(cm.powerUpCanvas.enabled);
        Assert.False(cm.skillCanvas.enabled || cm.artefectsCanvas.enabled || cm.friendsCanvas.enabled || cm.shopCanvas.enabled);
        // Clicking the tab that is already open closes the scroll area and hides the power-up
        // cards too.
        Play.Do("click FooterHandler.OnButtonClick PowerUps", "wait 1");
        Assert.False(cm.mainScrollCanvas.enabled || Shown("CoinSnowCell/Name"));
    }

    [Fact]
    public void BackClosesTheTopScreenThenOffersTheExitWhichQuitsAndSaves()
    {
        // Before acceptance the back key only gives a toast.
        Play.NewDataFolder();
        // Started without Fresh, the game is still on the acceptance screen, where back only shows
        // a toast.
        Play.Start();
        Play.Do("wait 5", "back");
        Assert.Contains("[toast] You can not go back at this stage.", Play.Log.ToString());

        Play.FreshNoTutorial();
        // Back pops the info screen first and leaves settings showing.
        Play.Do("click LSUIManager.OpenSettings", "click SettingScreen.OpenInfoScreen", "back", "wait 1");
        Assert.False(Shown("InfoScreen/txtInfoTitle"));
        Assert.True(Shown("SettingScreen/txtSettingsTitle"));
        // One back closes settings; after the Skills list opens, another back closes it and
        // empties BackController's screen stack.
        Play.Do("back", "wait 1", "click FooterHandler.OnButtonClick Skills", "wait 1", "back", "wait 1");
        Assert.False(Shown("SettingScreen/txtSettingsTitle"));
        Assert.False(CanvasManager.inst.mainScrollCanvas.enabled);
        Assert.Empty(BackController.CurrentScreen);

        // With nothing left to close, back opens the exit dialog.
        Play.Do("back", "wait 1");
        Assert.Equal("Are you sure you want to exit the game?", Play.Text("GameExitScreen/txtExitMsg"));
        // CloseScreen dismisses the dialog without quitting, so GameHost.Quit stays false.
        Play.Do("click GameExitScreen.CloseScreen", "wait 1");
        Assert.False(Shown("GameExitScreen/txtExitMsg"));
        Assert.False(GameHost.Quit);
        // The name is changed only in memory; quitting through Yes must save it, or the restart on
        // the same data folder would not read it back.
        PlayerProgress.Inst.Info.SinghamName = "Saved";
        Play.Do("back", "wait 1", "click GameExitScreen.YesBtnClciked");
        Assert.True(GameHost.Quit);
        Play.Restart();
        Assert.Equal("Saved", PlayerProgress.Inst.Info.SinghamName);
    }
}
