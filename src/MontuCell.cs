/*
 * Runs the Montu friend cell. It waits for GameManager.OnSetHero to build hero from remote pricing
 * and saved progress, then keeps labels, button states and upgrade notifications current on every
 * coin event. Before activation the cell shows a purchase price and unlocks itself once coins
 * reach it. OnActivate buys the friend, and Upgrade spends the level cost that SetInfo last
 * computed. While the friend is active, FriendsAnimationController damage events carrying the
 * Montu id become villain damage.
 */
using System;
using LS;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MontuCell : UICell
{
    /// <summary>
    /// These fields are static, so each holds one class-wide value that any code can read without a
    /// cell reference.
    /// </summary>
    public static bool isActive = false;
    public static double currentDPS;
    private LS.Montu hero;
    private int id;

    void OnEnable()
    {
        GameManager.OnSetHero += GameManager_OnSetHero;
        GameManager.OnCoinCollected += SetInfo;
        // Subscribed only if hero is absent or inactive, which is always true on the first enable.
        // OnDisable removes it unconditionally, and removing a handler that is not subscribed has
        // no effect.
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

    void Awake()
    {
        id = (int)LSHeros.Montu;
    }

    private void GameManager_OnSetHero(Heros h)
    {
        if (h.type.Equals(LSHeros.Montu))
        {
            Create(h.Level);

            if (h.isUnlocked)
            {
                // Destroying the cover image is how the cell shows that it is unlocked.
                Destroy(cellDisableImg.gameObject);
            }

            if (h.isActive)
            {
                sub_hero.SetActive(true);
                isActive = true;
                // Once the hero is active, purchase checks are no longer needed, so the listener
                // is dropped.
                GameManager.OnCoinCollected -= ActivationChacker;
                btnActive.gameObject.SetActive(false);
                btnLevelUp.gameObject.SetActive(true);
                LSUIManager.inst.SetHeroActiveCellIndex(gameObject);
            }
            else
            {
                ActivationChacker();
            }
        }
    }

    private void ActivationChacker()
    {
        ActiveTitle.text = LocalizationManager.Inst.info.ACTIVE;
        ActiveBtnText.text = GameManager.Inst.Formate(hero.Purchase_Cost);

        UpgradeAvailable(hero.Purchase_Cost, true);

        // Coins at or above the price unlock the cell for good and show the activation button
        // instead of the level-up button.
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

    private void SetInfo()
    {
        Name.text = LocalizationManager.Inst.info.MONTU;
        Level.text = LocalizationManager.Inst.info.LEVEL + "-" + hero.Level.ToString();
        DPS.text = LocalizationManager.Inst.info.DAMAGE + ":" + GameManager.Inst.Formate(Mathf.Round((float)hero.DPS));
        currentDPS = hero.DPS;
        int count = hero.AvailableUpgradeCount;
        levelUp = (int)LSConfig.SUBHERO_UPGRADE_TYPE;

        // A zero upgrade type makes the step count AvailableUpgradeCount: count 5 gives levelUp 5.
        if (count > 0 && levelUp == 0)
        {
            levelUp = count;
        }

        cost = hero.GetAvailableUpgradeCost(levelUp);

        // A cost of 0 is handled as not purchasable, so the button is greyed out even when coins
        // are available.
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

        // An inactive hero reports its purchase cost to the notifications through
        // ActivationChacker, not its level cost.
        if (hero.isActive)
        {
            UpgradeAvailable(cost, true);
        }

        upgradeCost.text = GameManager.Inst.Formate(Mathf.Round((float)cost));
        RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " " + ((levelUp != 0) ? levelUp : 1) + " +" + GameManager.Inst.Formate(Mathf.Round((float)(hero.GetDPS((levelUp != 0) ? levelUp : 1) - hero.DPS))) + " " + LocalizationManager.Inst.info.DPS;
        LSUIManager.inst.SetCoinText();
    }

    public void OnActivate()
    {
        SoundManager.inst.Play_ButtonPress();
        if (LSConfig.TOTAL_COINS < hero.Purchase_Cost)
        {
            AlertMsg.Inst.Show("You don't have enough coins to active the Friend");
            return;
        }
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSHeros.Montu.ToString() + "_Active_btn");
        // Unsubscribing first stops later coin events from bringing the activation button back.
        GameManager.OnCoinCollected -= ActivationChacker;

        btnActive.gameObject.SetActive(false);
        btnLevelUp.gameObject.SetActive(true);
        LSConfig.TOTAL_COINS -= hero.Purchase_Cost;
        hero.isActive = true;
        isActive = true;
        PlayerProgress.Inst.Info.heros[id].isActive = hero.isActive;
        GameManager.ReloadData();
        LSUIManager.inst.SetHeroActiveCellIndex(gameObject);
        StartCoroutine(OnDisplayCharacter(sub_hero, enteryEffect));

        GameManager.Inst.dpsHandller.DisplayHerosDPS();
        DiamondsEarningHandler.inst.AllFriendsActivate();
    }

    public void Upgrade()
    {
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSHeros.Montu.ToString() + "_level_upgrade_btn");
        SoundManager.inst.Play_ButtonPress();
        upgradeParticle.Play();

        // cost and levelUp were set by the last SetInfo call; ReloadData runs after the saved
        // level is updated.
        LSConfig.TOTAL_COINS -= cost;

        // Passed the level before hero.Upgrade applies levelUp.
        DiamondsEarningHandler.inst.FriendsUpgradeLevel(LSHeros.Montu, hero.Level, levelUp);
        hero.Upgrade(levelUp);


        PlayerProgress.Inst.Info.heros[id].Level += levelUp;
        GameManager.ReloadData();

        iTween.PunchScale(icon.gameObject, new Vector3(.3f, .3f, 0), .4f);

        GameManager.Inst.dpsHandller.DisplayHerosDPS();
    }

    private void Create(int level)
    {
        // Price and value come from HeroData[id]; flags from saved progress override the new
        // hero's defaults.
        hero = new LS.Montu(PlayerProgress.Inst.remoteData.HeroData[id].activePrice, level, id, PlayerProgress.Inst.remoteData.HeroData[id].value);
        hero.isUnlocked = PlayerProgress.Inst.Info.heros[id].isUnlocked;
        hero.isActive = PlayerProgress.Inst.Info.heros[id].isActive;
        SetInfo();
    }

    private void OnDamage(int name, float interval)
    {
        if ((int)LSHeros.Montu == name)
        {
            // DPS 60 with interval 0.5 sends 30 damage.
            VillainsCharacter.inst.OnDamage(hero.DPS * interval);
        }
    }
}
