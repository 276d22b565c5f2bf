/*
 * Drives the artefacts panel through the host's click commands and checks the coin total, the
 * artefact flags in PlayerProgress and which cards are shown. Each test starts from a fresh save
 * with the tutorial ended, then sets LSConfig or the saved artefact flags directly. Where the
 * edited save must be loaded, the test quits and restarts. Coins sets the coin total and reloads
 * game data before any purchase is clicked.
 */
using LS;
using Xunit;

public class ArtefactTests
{
    static void Coins(double c)
    {
        LSConfig.TOTAL_COINS = c;
        GameManager.ReloadData();
    }

    /// <summary>
    /// True when the card is its parent's first child, at sibling index 0.
    /// </summary>
    static bool CardOnTop(int index)
    {
        return GameManager.Inst.artefectsCell[index].transform.GetSiblingIndex() == 0;
    }

    [Fact]
    public void ActivatingEachArtefactPaysItsPriceAndBringsUpTheNextCard()
    {
        Play.FreshNoTutorial();
        // A save where artefacts 2, 3, 11 and 12 are still locked: their cards stay hidden.
        foreach (int i in new[] { 1, 2, 10, 11 }) PlayerProgress.Inst.Info.artefects[i].isUnlocked = false;
        // Quitting saves the edited flags and the restart loads them, so the hidden cards come
        // from the save.
        Play.Do("quit");
        Play.Restart();
        Assert.False(GameManager.Inst.artefectsCell[1].activeSelf);
        Coins(501000);

        Play.Do("click FooterHandler.OnButtonClick Artifacts", "click AE1Cell.OnActivate");
        // 501000 − 500000: activating the first artefact costs 1000.
        Assert.Equal(500000, LSConfig.TOTAL_COINS);
        Assert.True(PlayerProgress.Inst.Info.artefects[0].isActive);
        Assert.True(PlayerProgress.Inst.Info.artefects[1].isUnlocked);
        Assert.True(GameManager.Inst.artefectsCell[1].activeSelf && CardOnTop(1));
        Assert.False(GameManager.Inst.artefectsCell[2].activeSelf);
        // A locked card is hidden and takes no click.
        Play.Do("click AE3Cell.OnActivate");
        Assert.Equal(500000, LSConfig.TOTAL_COINS);

        // Card 10 builds its artefact like the others.
        Play.Do("click AE10Cell.OnActivate");
        // 500000 − 400000: activating artefact 10 costs 100000.
        Assert.Equal(400000, LSConfig.TOTAL_COINS);
        Assert.True(PlayerProgress.Inst.Info.artefects[9].isActive);
        Assert.True(GameManager.Inst.artefectsCell[10].activeSelf && CardOnTop(10));
        Assert.False(GameManager.Inst.artefectsCell[11].activeSelf);

        // The last one has no next card.
        Play.Do("click AE20Cell.OnActivate");
        Assert.True(PlayerProgress.Inst.Info.artefects[19].isActive);
        Assert.Equal("ARTIFACT 20", Play.Text("AE20Cell/Name"));
    }

    [Fact]
    public void AnActiveCardHiddenAndShownAgainOffersNoSecondActivation()
    {
        Play.FreshNoTutorial();
        foreach (ArtafectInfo a in PlayerProgress.Inst.Info.artefects) a.isActive = true;
        Play.Do("quit");
        Play.Restart();
        Play.Do("click FooterHandler.OnButtonClick Artifacts");
        // Every card of a save where all are active, hidden and shown again; then coins come in.
        foreach (UnityEngine.GameObject cell in GameManager.Inst.artefectsCell)
        {
            cell.SetActive(false);
            // Turning each card off and on again sends it through its disable and enable path once
            // more.
            cell.SetActive(true);
        }
        Coins(1000000);
        for (int i = 1; i <= 20; i++) Play.Do("click AE" + i + "Cell.OnActivate");
        // Twenty clicks on cards that are already active leave the 1000000 untouched, so none of
        // them is charged.
        Assert.Equal(1000000, LSConfig.TOTAL_COINS);
    }

    [Fact]
    public void UpgradeSpendsPriceTimesLevel()
    {
        Play.FreshNoTutorial();
        Coins(10000);
        Play.Do("click FooterHandler.OnButtonClick Artifacts", "click AE2Cell.OnActivate", "click AE2Cell.Upgrade");
        // 10000 − 6000: activation plus the first upgrade took 4000.
        Assert.Equal(6000, LSConfig.TOTAL_COINS);
        Assert.Equal("4K", Play.Text("AE2Cell/upgradeCost"));

        Play.Do("click AE2Cell.Upgrade");
        // The shown 4K is taken: 6000 − 4000 = 2000.
        Assert.Equal(2000, LSConfig.TOTAL_COINS);
        Assert.Equal("LEVEL-2", Play.Text("AE2Cell/Level"));
        Assert.Equal("DPS:0.2", Play.Text("AE2Cell/DPS"));
        // The next level costs 8K: its button is off.
        Play.Do("click AE2Cell.Upgrade");
        // 2000 is below the 8K price, so the click changes nothing.
        Assert.Equal(2000, LSConfig.TOTAL_COINS);
    }
}
