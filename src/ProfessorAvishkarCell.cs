/*
 * Drives the shop cell for one helper hero. OnSetHero builds the hero model from remote price and
 * value data plus the saved level, unlock and active flags. It then shows either the activation
 * button or the level-up button. While the hero is inactive, each coin collection re-checks
 * whether the purchase price is affordable. Activation and upgrades spend LSConfig.TOTAL_COINS,
 * write the change back to PlayerProgress and reload game data. Damage ticks for this hero reach
 * the villain.
 */
using System;
using LS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop cell for the Avishkar helper; the id set in Awake indexes both saved progress and remote
/// hero data.
/// </summary>
public class ProfessorAvishkarCell : UICell
{
    /// <summary>
    /// Static, so every instance shares it; it is set true when the hero becomes active.
    /// </summary>
    public static bool isActive;
    /// <summary>
    /// Refreshed from the hero's DPS each time SetInfo runs.
    /// </summary>
    public static double currentDPS;
    private LS.Avishkar hero;

    void OnEnable()
    {
        GameManager.OnSetHero += GameManager_OnSetHero;
        GameManager.OnCoinCollected += SetInfo;
        // On the first enable hero is null, so the activation check is subscribed. OnSetHero and
        // OnActivate remove it once the hero is active.
        if (hero == null || !hero.isActive) GameManager.OnCoinCollected += ActivationChacker;
        FriendsAnimationController.OnDamage += OnDamage;
    }

    void OnDisable()
    {
        GameManager.OnSetHero -= GameManager_OnSetHero;
        GameManager.OnCoinCollected -= SetInfo;
        GameManager.OnCoinCollected -= ActivationChacker;
        FriendsAnimationController.OnDamage -= OnDamage;

    }

    private int id;

    void Awake()
    {
        id = (int)LSHeros.Avishkar;
    }

    void GameManager_OnSetHero(Heros h)
    {
        // OnSetHero events for other heroes are ignored; only Avishkar's builds this cell.
        if (h.type.Equals(LSHeros.Avishkar))
        {
            Create(h.Level);
            if (h.isUnlocked)
                Destroy(cellDisableImg.gameObject);
            if (h.isActive)
            {
                sub_hero.SetActive(true);
                isActive = true;
                // An active hero no longer needs the affordability check on coin collection.
                GameManager.OnCoinCollected -= ActivationChacker;
                btnActive.gameObject.SetActive(false);
                btnLevelUp.gameObject.SetActive(true);
                LSUIManager.inst.SetHeroActiveCellIndex(this.gameObject);
            }
            else
                ActivationChacker();
        }
    }

    void ActivationChacker()
    {
        ActiveTitle.text = LocalizationManager.Inst.info.ACTIVE;
        ActiveBtnText.text = GameManager.Inst.Formate(hero.Purchase_Cost);
        UpgradeAvailable(hero.Purchase_Cost, true);

        // Reaching the price unlocks the hero in saved progress even without buying it; for
        // example, 500 coins against a 500 price unlocks it, 499 does not.
        if (LSConfig.TOTAL_COINS >= hero.Purchase_Cost)
        {
            if (!hero.isUnlocked)
            {
                hero.isUnlocked = true;
                PlayerProgress.Inst.Info.heros[id].isUnlocked = true;
                Destroy(cellDisableImg.gameObject);
            }
            btnActive.gameObject.SetActive(true);
            btnLevelUp.gameObject.SetActive(false);
        }
    }

    void SetInfo()
    {
        Name.text = LocalizationManager.Inst.info.PROFESSOR_AVISHKAR;
        Level.text = LocalizationManager.Inst.info.LEVEL + "-" + hero.Level.ToString();
        DPS.text = LocalizationManager.Inst.info.DAMAGE + ":" + GameManager.Inst.Formate(Mathf.Round((float)hero.DPS));
        currentDPS = hero.DPS;
        int count = hero.AvailableUpgradeCount;
        // The global upgrade mode sets levelUp. A mode of 0 is replaced by AvailableUpgradeCount
        // when that is positive; for example, mode 0 with a count of 7 gives 7.
        levelUp = (int)LSConfig.SUBHERO_UPGRADE_TYPE;

        if (count > 0 && levelUp == 0)
            levelUp = count;

        cost = hero.GetAvailableUpgradeCost(levelUp);

        // A cost of 0 is treated like an unaffordable one and disables the button.
        if (cost > LSConfig.TOTAL_COINS || cost == 0)
        {
            btnLevelUp.image.sprite = LSUIManager.inst.btnDisableLevelUp;
            btnLevelUp.interactable = false;
        }
        else
        {
            btnLevelUp.image.sprite = LSUIManager.inst.btnEnableLevelUp;
            btnLevelUp.interactable = true;
        }
        if (hero.isActive)
            UpgradeAvailable(cost, true);

        upgradeCost.text = GameManager.Inst.Formate(Mathf.Round((float)cost));
        // The preview uses at least one level: a levelUp of 0 is shown as 1. The gain is GetDPS
        // for that many levels minus the current DPS.
        RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " " + (levelUp != 0 ? levelUp : 1) + " +" + GameManager.Inst.Formate(Mathf.Round((float)(hero.GetDPS(levelUp != 0 ? levelUp : 1) - hero.DPS))) + " " + LocalizationManager.Inst.info.DPS;
        LSUIManager.inst.SetCoinText();
    }

    public void OnActivate()
    {
        SoundManager.inst.Play_ButtonPress();
        // Coins are checked again at press time, since the button was enabled from an earlier
        // balance.
        if (LSConfig.TOTAL_COINS < hero.Purchase_Cost)
        {
            AlertMsg.Inst.Show("You don't have enough coins to active the Friend");
            return;
        }
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSHeros.Avishkar + "_Active_btn");
        GameManager.OnCoinCollected -= ActivationChacker;
        btnActive.gameObject.SetActive(false);
        btnLevelUp.gameObject.SetActive(true);
        LSConfig.TOTAL_COINS -= hero.Purchase_Cost;
        hero.isActive = true;
        isActive = true;
        PlayerProgress.Inst.Info.heros[id].isActive = hero.isActive;
        GameManager.ReloadData();
        LSUIManager.inst.SetHeroActiveCellIndex(this.gameObject);
        StartCoroutine(OnDisplayCharacter(sub_hero, enteryEffect));
        GameManager.Inst.dpsHandller.DisplayHerosDPS();
        DiamondsEarningHandler.inst.AllFriendsActivate();

    }
    public void Upgrade()
    {
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSHeros.Avishkar + "_level_upgrade_btn");
        SoundManager.inst.Play_ButtonPress();
        upgradeParticle.Play();
        // Upgrade does no coin check of its own. It spends the cost and level count from the last
        // SetInfo, so they match what the button showed.
        LSConfig.TOTAL_COINS -= cost;
        // The earnings handler gets the level before hero.Upgrade raises it.
        DiamondsEarningHandler.inst.FriendsUpgradeLevel(LSHeros.Avishkar, hero.Level, levelUp);
        hero.Upgrade(levelUp);
        // The saved level advances by the same count as the model.
        PlayerProgress.Inst.Info.heros[id].Level += levelUp;
        GameManager.ReloadData();
        iTween.PunchScale(icon.gameObject, new Vector3(0.3f, 0.3f, 0f), 0.4f);
        GameManager.Inst.dpsHandller.DisplayHerosDPS();

    }
    void Create(int level)
    {
        // Index id picks this hero's remote active price and value; the saved level sets the
        // starting level.
        hero = new LS.Avishkar(PlayerProgress.Inst.remoteData.HeroData[id].activePrice, level, id, PlayerProgress.Inst.remoteData.HeroData[id].value);
        hero.isUnlocked = PlayerProgress.Inst.Info.heros[id].isUnlocked;
        hero.isActive = PlayerProgress.Inst.Info.heros[id].isActive;
        SetInfo();
    }

    void OnDamage(int name, float interval)
    {
        // Damage ticks carry a numeric hero id; only Avishkar's is for this cell. Damage per tick is
        // DPS times the interval, e.g. 50 DPS over 0.2 s is 10.
        if ((int)LSHeros.Avishkar != name)
            return;
        VillainsCharacter.inst.OnDamage(hero.DPS * interval);
    }
}
